using System;

namespace PetriNetBase
{
    /// <summary>
    /// Version of an add-in, shown in the About box, e.g. [ToolVersion("1.2")].
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class ToolVersionAttribute : Attribute
    {
        public ToolVersionAttribute(string version)
        {
            Version = version;
        }

        public string Version { get; private set; }
    }

    /// <summary>
    /// Author of an add-in, shown in the About box.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class AddinAuthorAttribute : Attribute
    {
        public AddinAuthorAttribute(string authorName)
        {
            AuthorName = authorName;
        }

        public string AuthorName { get; private set; }
    }

    /// <summary>
    /// Caption of an old-style analyzer's item in the Add-in menu.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class MenuItemNameAttribute : Attribute
    {
        public MenuItemNameAttribute(string menuItemName)
        {
            MenuItemName = menuItemName;
        }

        public string MenuItemName { get; private set; }
    }

    /// <summary>
    /// Submenu of the Add-in menu that holds an old-style analyzer's item.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class MenuGroupNameAttribute : Attribute
    {
        public MenuGroupNameAttribute(string menuGroupName)
        {
            MenuGroupName = menuGroupName;
        }

        public string MenuGroupName { get; private set; }
    }
}
