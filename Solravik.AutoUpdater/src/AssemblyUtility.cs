using System;
using System.Reflection;

namespace Solravik.AutoUpdater
{
	/// <summary>
	/// Utility methods to help with program information.
	/// </summary>
	public sealed class AssemblyUtility
	{
		private AssemblyUtility()
		{

		}

		/// <summary>
		/// Static constructor.
		/// </summary>
		static AssemblyUtility()
		{

		}

		/// <summary>
		/// Gets the path to execute assembly.
		/// </summary>
        /// <returns>Full path to the assembly.</returns>
		public static string GetFilePath()
		{
			return GetFilePath(Assembly.GetExecutingAssembly());
		}

        /// <summary>
        /// Gets the path to execute assembly.
        /// </summary>
        /// <param name="assembly">The assembly to get the file path of.</param>
        /// <returns>Full path to the assembly.</returns>
		public static string GetFilePath(Assembly assembly)
		{
			bool hasAssembly = 
				assembly != null;

			return (hasAssembly) ?
				GetFilePath(assembly.GetName()) :
				String.Empty;
		}

        /// <summary>
        /// Gets the path to execute assembly.
        /// </summary>
        /// <param name="assemblyName">The assembly name to get the file path of.</param>
        /// <returns>Full path to the assembly.</returns>
		public static string GetFilePath(AssemblyName assemblyName)
		{
			// grab the full path of the assembly
			string filePath = assemblyName.CodeBase;

			// remove the file name from the full path
			int pos = filePath.ToUpper().LastIndexOf(assemblyName.Name.ToUpper());
			
			if (pos > 0)
			{
				filePath = filePath.Substring(0, pos);				
			}

			// remove the "file:///"
			string Prefix = Uri.UriSchemeFile + Uri.SchemeDelimiter;
			
			if (filePath.ToUpper().StartsWith(Prefix.ToUpper()))
			{
				filePath = filePath.Substring(filePath.ToUpper().IndexOf(Prefix.ToUpper()) + Prefix.Length);				
			}

			// remove the leading '/'
			filePath = filePath.TrimStart('/');

			// change forward slashes to backslashes
			filePath = filePath.Replace("/", @"\");
			
			// remove any trailing backslashes
			filePath = filePath.TrimEnd('\\');

			// append exactly 1 trailing backslash incase the path is the root of a drive, eg c:\ - the trimming above makes it c:
			filePath = filePath + @"\";

			return filePath;
		}

		/// <summary>
		/// Gets the Assembly Name for the currently executing assembly.
		/// </summary>
		/// <returns>Returns an AssemblyName object corresponding the
		/// Assembly name - null if no assemblies active.</returns>
		public static AssemblyName GetAssemblyName()
		{
			return GetAssemblyName(Assembly.GetExecutingAssembly());
		}

		/// <summary>
		/// Gets the Assembly Name for the specified assembly
		/// </summary>
		/// <param name="assembly">An assembly object</param>
		/// <returns>Returns an AssemblyName object corresponding to the name of the specified assembly or
		/// null if the assembly does not exist.</returns>
		public static AssemblyName GetAssemblyName(Assembly assembly)
		{
			AssemblyName assemblyName;

			if (assembly == null)
			{
				assemblyName = null;

			}
			else 
			{
				assemblyName = assembly.GetName();
			}

			return assemblyName;
		}

		/// <summary>
		/// Gets the Assembly Version for this assembly.
		/// </summary>
		/// <returns>Returns a Version object corresponding to the assembly
		/// ex: v1.0.0.0  or null if the assembly does not exist.</returns>
		public static Version GetAssemblyVersion()
		{
			return GetAssemblyVersion(Assembly.GetExecutingAssembly());
		}

		/// <summary>
		/// Gets the Assembly Version for the specified assembly.
		/// Returns a Version object corresponding to the assembly
		/// ex: v1.0.0.0  or null if the assembly does not exist
		/// </summary>
		/// <param name="assembly">An assembly object</param>
		/// <returns>Returns a Version object of the Assembly or
		/// null if the assembly does not exist.</returns>
		public static Version GetAssemblyVersion(Assembly assembly)
		{
			return GetAssemblyVersion(GetAssemblyName(assembly));
		}

		/// <summary>
		/// Gets the Assembly Version for the specified assembly name.
		/// </summary>
		/// <param name="assemblyName">An AssemblyName object</param>
		/// <returns>Returns a Version object existing in the assemblyName
		/// object - null if no version assigned.</returns>
		public static Version GetAssemblyVersion(AssemblyName assemblyName)
		{
			return assemblyName != null ? assemblyName.Version : null;
		}

	}
}
