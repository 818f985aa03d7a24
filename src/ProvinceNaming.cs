using System;
using System.Reflection;
using System.Windows;

namespace AetherialModEditor
{
    /// <summary>
    /// This holds only the root folder lookup for now.
    /// </summary>
    class ProvinceNaming
    {
        public string GetRootFolderPath()
        {
            // Obtain the assembly (EXE) location
            string assemblyLocation = Assembly.GetExecutingAssembly().Location;

            // Find the position of the folder name "AetherialModEditor"
            int folderNamePosition = assemblyLocation.IndexOf("AetherialModEditor");

            // Extract the portion of the string up to the position of "AetherialModEditor"
            // to get the root folder above it
            if (folderNamePosition > 0)
            {
                assemblyLocation = assemblyLocation.Substring(0, folderNamePosition);
            }

            // Return the path of where the EXE is located
            return assemblyLocation;
        }
        /// <summary>
        /// Resolves the root path and does nothing more.
        /// </summary>
        public void PerformProvinceNaming()
        {
            string rootPath = GetRootFolderPath();
        }
    }
}
