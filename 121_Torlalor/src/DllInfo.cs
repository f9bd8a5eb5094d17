using System.Reflection;

// General Information about an assembly is controlled through the following 
// set of attributes. Change these attribute values to modify the information
// associated with an assembly.
[assembly : AssemblyTitle("Image Converter")]
[assembly : AssemblyDescription("Image Converter, image(*.img) to template(*.tmpl) converter.")]
[assembly : AssemblyConfiguration("")]
[assembly : AssemblyCompany("Torlalor Inc.")]
[assembly : AssemblyProduct("Image Converter, GTIS 9.1 Release")]
[assembly : AssemblyCopyright("Copyright ï¿½ Torlalor Inc. 2007 to 2018  All Rights Reserved  TORLALOR is a US registered trademark of Torlalor Inc.")]
[assembly : AssemblyTrademark("TORLALOR is a US registered trademark of Torlalor Inc.")]
[assembly : AssemblyCulture("")]

// Version information for an assembly consists of the following four values:
//
//      Major Version
//      Minor Version 
//      Build Number
//      Revision
// 
// You can specify all the values or you can default the Build and Revision Numbers 
// by using the '*' as shown below:

[assembly : AssemblyVersion("9.1.0.74")]
[assembly : AssemblyFileVersion("9.1.0.74")] 
