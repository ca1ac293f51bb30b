using System.Windows.Forms;
using Xunit;

namespace AC.Tests
{
    /// <summary>
    /// 加密锁替身从不找到加密锁：三个授权认证调用都须答未找到
    /// </summary>
    public class AuthorizationCheckingTests
    {
        [Fact]
        public void GetLicenseInfo_NoKey_ShowsMessageAndRefusesToRun()
        {
            bool shown = false;
            // A Windows Forms timer ticks only through a message loop on this thread, such as a
            // modal dialog's.
            Timer timer = new Timer { Interval = 200 };
            timer.Tick += (sender, e) =>
            {
                if (Application.OpenForms.Count > 0)
                {
                    // Stopping first keeps later ticks from closing other forms.
                    timer.Stop();
                    shown = true;
                    Application.OpenForms[0].Close();
                }
            };
            timer.Start();

            bool allowed = AuthorizationChecking.GetLicenseInfo();

            timer.Dispose();
            Assert.False(allowed);
            Assert.True(shown);
        }

        [Fact]
        public void GetLicenseType_NoKey_SaysKeyNotFound()
        {
            Assert.Equal("未找到加密锁", AuthorizationChecking.GetLicenseType());
        }

        [Fact]
        public void GetPrivilegedTime_NoKey_SaysKeyNotFound()
        {
            Assert.Equal("未找到加密锁", AuthorizationChecking.GetPrivilegedTime());
        }
    }
}
