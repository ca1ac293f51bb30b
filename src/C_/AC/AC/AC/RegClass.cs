/*
 * Asks a HASP dongle, through the Aladdin.HASP API, whether the program may run and what licence
 * it holds. AllowRun calls Registered, which calls GetDogExpInfo and treats its not-found text as
 * "no key". GetDogTypeInfo and GetDogExpInfo follow the same sequence: log in with the shared
 * feature, vendor code and scope, request an XML report from GetInfo, walk its nodes, then dispose
 * the session. Either method returns the same not-found text whenever login or GetInfo fails, or
 * when nothing was read.
 */
using System;
using System.Xml;
using System.Windows.Forms;
using Aladdin.HASP;


namespace AC
{
    class RegClass
    {
        /// <summary>
        /// The default feature is used for every login, so a key only needs to hold it to be
        /// detected.
        /// </summary>
        static HaspFeature feature = HaspFeature.Default;

        /// <summary>
        /// This scope string is shared by Login and GetInfo in both queries.
        /// </summary>
        public static string scope = "<?xml version=\"1.0\" encoding=\"UTF-8\" ?> <haspscope/>";

        public static bool AllowRun()
        {
            if (!Registered())
            {
                // The message box appears as a side effect before false is returned, so callers do
                // not need to report a missing key themselves.
                MessageBox.Show("未找到USB加密锁!");
                return false;
            }
            else
            {
                return true;
            }
        }

        public static bool Registered()
        {
            // Detection depends on an exact match with the literal that GetDogExpInfo returns, so
            // the two strings must be kept identical.
            if (RegClass.GetDogExpInfo() == "未找到加密锁")
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        public static string GetDogTypeInfo()
        {
            string dogTypeInfo = "";
            Hasp hasp = new Hasp(feature);
            HaspStatus status = hasp.Login(VendorCode.Code, scope);

            if (status == HaspStatus.StatusOk)
            {
                //获取授权类型
                string infoformat = "<?xml version=\"1.0\" encoding=\"UTF-8\" ?><haspformat root=\"hasp_info\"><hasp><element name=\"key_type\" /></hasp></haspformat>";
                // If Login fails, dogTypeInfo stays empty and later becomes the not-found text.
                string info = null;

                HaspStatus status2 = Hasp.GetInfo(scope, infoformat, VendorCode.Code, ref info);

                // XML parser
                XmlDocument doc = new XmlDocument();
                // A null resolver stops the parser from fetching external resources while it loads
                // the report.
                doc.XmlResolver = null;
                doc.LoadXml(info);
                XmlReader reader = new XmlNodeReader(doc);

                // Reads XML data
                string strFeatureId = "";
                // Each text node overwrites strFeatureId, so the last key_type in the report wins.
                while (reader.Read())
                {
                    switch (reader.NodeType)
                    {
                        case XmlNodeType.Text:
                            {
                                strFeatureId = reader.Value;
                                break;
                            }
                    }
                }

                if (status2 == HaspStatus.StatusOk)
                {
                    // A key type beginning with "Net" maps to the network-key text; any other
                    // value maps to the standalone-key text.
                    if (strFeatureId.ToString().StartsWith("Net"))
                    {
                        dogTypeInfo = "网络锁";
                    }
                    else
                    {
                        dogTypeInfo = "单机锁";
                    }
                }
            }

            //必须释放空间
            hasp.Dispose();
            // An empty value here means either login failed or GetInfo did not succeed.
            if (dogTypeInfo == "")
            {
                dogTypeInfo = "未找到加密锁";
            }
            return dogTypeInfo;
        }

        public static string GetDogExpInfo()
        {
            string validityTime = "";
            Hasp hasp = new Hasp(feature);
            HaspStatus status = hasp.Login(VendorCode.Code, scope);

            if (status == HaspStatus.StatusOk)
            {
                // This format requests the id attribute and the license element of every feature.
                string infoformat = "<?xml version=\"1.0\" encoding=\"UTF-8\" ?><haspformat root=\"hasp_info\"><feature><attribute name=\"id\" /><element name=\"license\" /></feature></haspformat>";
                string info = null;

                HaspStatus status2 = Hasp.GetInfo(scope, infoformat, VendorCode.Code, ref info);

                // XML parser
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.LoadXml(info);
                XmlReader reader = new XmlNodeReader(doc);

                // Reads XML data
                string strFeatureId = "";
                string strFeatureLicense = "";
                while (reader.Read())
                {
                    switch (reader.NodeType)
                    {
                        case XmlNodeType.Element:
                            {
                                // The current feature id is updated here so that the text nodes
                                // that follow are attributed to it.
                                if (reader.Name == "feature")
                                    strFeatureId = reader.GetAttribute("id");

                                break;
                            }
                        case XmlNodeType.Text:
                            {
                                // Only text belonging to feature id 1 is kept, and each later text
                                // node of that feature replaces the earlier one.
                                if (strFeatureId == "1")
                                {
                                    strFeatureLicense = reader.Value;
                                    // The value "expiration" is kept unchanged. Any other value is
                                    // read as seconds since the Unix epoch; for example, 86400
                                    // becomes 1 day, which gives 1970-01-02 00:00:00, formatted in
                                    // the current culture.
                                    if (strFeatureLicense == "perpetual")
                                    {
                                        strFeatureLicense = "永久授权";
                                    }
                                    else if (strFeatureLicense != "expiration")
                                    {
                                        DateTime startTime = Convert.ToDateTime("1970-01-01 00:00:00");
                                        strFeatureLicense = startTime.AddDays((double.Parse(strFeatureLicense) / (60 * 60) / 24)).ToString();
                                    }
                                }

                                break;
                            }
                    }
                }

                if (status2 == HaspStatus.StatusOk)
                {
                    // The parsed licence is used only when GetInfo succeeded.
                    validityTime = strFeatureLicense;
                }
            }
            //必须释放空间
            hasp.Dispose();
            // An empty result becomes the not-found text, which Registered checks for.
            if (validityTime == "")
            {
                validityTime = "未找到加密锁";
            }
            return validityTime;
        }
    }
}
