/*
 * Holds metadata describing one add-in: its assembly file, the type to instantiate, the menu item
 * and group it appears under, and version and author details. Because it is a struct, each
 * assignment or collection read yields a separate copy.
 */
using System;
using System.Windows.Forms;

namespace PetriTool
{
    internal struct AddinDescriptor
    {
        private string assemblyFileName;
        private string menuItemName;
        private string menuGroupName;
        private Type classType;
        private Version version;

        public string AssemblyFileName { get { return assemblyFileName; } set { this.assemblyFileName = value; } }
        public Type ClassType { get { return this.classType; } set { this.classType = value; } }
        public string MenuItemName { get { return menuItemName; } set { menuItemName = value; } }
        public string MenuGroupName { get { return menuGroupName; } set { menuGroupName = value; } }
        public Version Version { get { return version; } set { version = value; } }

        /// <summary>
        /// Author and AssemblyVersion are auto-properties, so they have no named backing field,
        /// unlike the five properties above.
        /// </summary>
        public string Author { get; set; }
        public Version AssemblyVersion { get; set; }
    }
}
