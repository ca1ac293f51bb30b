namespace AC
{
    /// <summary>
    /// 授权认证
    /// </summary>
    public class AuthorizationChecking
    {
        /// <summary>
        /// 授权认证是否允许运行
        /// </summary>
        /// <returns></returns>
        public static bool GetLicenseInfo()
        {
            // Returns false after showing a message box, so callers do not need to notify the user
            // themselves.
            return RegClass.AllowRun();
        }

        /// <summary>
        /// 授权认证获取授权类型
        /// </summary>
        /// <returns></returns>
        public static string GetLicenseType()
        {
            return RegClass.GetDogTypeInfo();
        }

        /// <summary>
        /// 授权认证获取授权剩余时间
        /// </summary>
        /// <returns></returns>
        public static string GetPrivilegedTime()
        {
            // Returns a date, "永久授权", or "未找到加密锁" when no key is found.
            return RegClass.GetDogExpInfo();
        }
    }
}
