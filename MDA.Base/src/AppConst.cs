/*
 * Application-wide constants and static settings: contract namespaces, registry and app-data
 * relative paths, the version string and run-time flags.
 */
using System;
using Welroren.MDA.Base;

namespace Welroren.MDA.Base
{
    public static class AppConst
    {
        public const string ServerContractNameSpace = "http://www.product.example";
        public const string DataContractNameSpace = "http://www.product.example";
        public const string ProductNameSpace = "Welroren.MDA";

        public const string RegKeyStr = @"Software\Welroren\iModel\3.0";
        public const string AppDataPathClient = @"Welroren\iModel\3.0\Clients\";
        public const string AppDataPathCloud = @"Welroren\iModel\3.0\Clouds\";

        public const string Version = "v1.06.15";
        public static DateTime VersionDate = new DateTime(2011, 6, 15);

        /// <summary>
        /// Unlike the const members, these static fields are read at run time and may be
        /// reassigned; ServerTitle stays null until something sets it.
        /// </summary>
        public static string ServerTitle;
        public static string ProductTitle = "iModel软件开发平台";

        public static bool IsClientSide = false;
        public static bool DesignOn = true;
        public static bool IsDebug = true;
    }
}
