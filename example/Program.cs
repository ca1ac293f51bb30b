/*
 * Prints the license type, the remaining licensed time and whether running is allowed, each read
 * from AuthorizationChecking in turn.
 */
using System;
using AC;

namespace Example
{
    /// <summary>
    /// 调用三个授权认证并打印结果
    /// </summary>
    class Program
    {
        static void Main()
        {
            Console.WriteLine("授权类型: " + AuthorizationChecking.GetLicenseType());
            Console.WriteLine("授权剩余时间: " + AuthorizationChecking.GetPrivilegedTime());
            Console.WriteLine("是否允许运行: " + AuthorizationChecking.GetLicenseInfo());
        }
    }
}
