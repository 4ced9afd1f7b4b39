using System.Reflection;
using System.Runtime.InteropServices;

[assembly: AssemblyTitle("AOA Presentation")]
[assembly: AssemblyDescription("AOA Presentation tray program")]
[assembly: AssemblyCompany("TeldaNo")]
[assembly: AssemblyProduct("AOA Presentation")]
[assembly: ComVisible(false)]

// UpdateChecker compares this version with the update feed and stores it in ApplicationVersion.
[assembly: AssemblyVersion("5.0.0.0")]
[assembly: AssemblyFileVersion("5.0.0.0")]

// log4net reads its configuration (the log4net section) from App.config.
[assembly: log4net.Config.XmlConfigurator(Watch = false)]
