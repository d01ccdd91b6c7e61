using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using PetriNetBase.Analysis;

namespace PetriNetBase.Reward
{
    /// <summary>
    /// Reward configurations on states, kept for the reward analysis add-in.
    /// </summary>
    [Serializable]
    public class StateRewardConfigurationCollection : XmlConfigurationCollection
    {
    }

    /// <summary>
    /// Reward configurations on transition firings, kept for the reward analysis add-in.
    /// </summary>
    [Serializable]
    public class EventRewardConfigurationCollection : XmlConfigurationCollection
    {
    }

    /// <summary>
    /// Combined reward configurations, kept for the reward analysis add-in.
    /// </summary>
    [Serializable]
    public class ComplexRewardConfigurationCollection : XmlConfigurationCollection
    {
    }
}

namespace PetriNetBase.Mtff
{
    /// <summary>
    /// Fault configurations of the mean-time-to-first-failure analysis add-in.
    /// </summary>
    [Serializable]
    public class MtffFaultConfigurationCollection : XmlConfigurationCollection
    {
    }
}

namespace PetriNetBase.Sensitivity
{
    /// <summary>
    /// Net parameters of the sensitivity analysis add-in.
    /// </summary>
    [Serializable]
    public class SensitivityNetParameterCollection : XmlConfigurationCollection
    {
    }

    /// <summary>
    /// One configuration of the sensitivity analysis, known by its name.
    /// </summary>
    [Serializable]
    public class SensitivityConfiguration
    {
        public SensitivityConfiguration(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }

    /// <summary>
    /// The configurations of the sensitivity analysis add-in. Each child element of the kept
    /// XML is a configuration; its name is its name attribute or Name child element.
    /// </summary>
    [Serializable]
    public class SensitivityConfigurationCollection : XmlConfigurationCollection, IEnumerable<SensitivityConfiguration>
    {
        private List<SensitivityConfiguration> configurations;

        private List<SensitivityConfiguration> Configurations
        {
            get
            {
                if (configurations == null)
                {
                    configurations = new List<SensitivityConfiguration>();
                    XmlDocument document = new XmlDocument();
                    document.LoadXml(Xml);
                    foreach (XmlNode child in document.DocumentElement.ChildNodes)
                    {
                        XmlElement element = child as XmlElement;
                        if (element == null)
                            continue;
                        string name = element.HasAttribute("name") ? element.GetAttribute("name")
                            : element["Name"] != null ? element["Name"].InnerText : null;
                        configurations.Add(new SensitivityConfiguration(name));
                    }
                }
                return configurations;
            }
        }

        public IEnumerator<SensitivityConfiguration> GetEnumerator()
        {
            return Configurations.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
