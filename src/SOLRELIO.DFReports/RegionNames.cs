/*
 * Names of UI regions as constants, so every place that names a region uses identical strings.
 */
namespace SOLRELIO.DFReports
{
    public static class RegionNames
    {
        public const string TitleBar = "TitleBarRegion";
        public const string Main = "MainRegion";
        public const string StatusBar = "StatusBarRegion";
        public const string ReportNav = "ReportNavRegion";
        public const string ReportDetail = "ReportDetailRegion";
    }
}
