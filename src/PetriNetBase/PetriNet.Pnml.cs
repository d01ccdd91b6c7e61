/*
 * Writes one net of the hierarchy as PNML. The root writes only its toolspecific block and, when
 * present, its coloured-net declarations. A subnet opens a page element and puts the data of the
 * coarse transition that stands for it into a toolspecific block. It then writes its reference
 * places, its other elements and, recursively, its subnets, all inside that page.
 */
using System.Xml;
using PetriNetBase.Analysis;

namespace PetriNetBase
{
    public partial class PetriNet
    {
        /// <summary>
        /// The root net writes its own toolspecific data (global code, analysis configurations)
        /// and its coloured-net declarations; FileHandlingHelper writes its elements and calls
        /// this for each subnet. A subnet writes itself as a page: its coarse transition, its
        /// reference places, its elements and its own subnets.
        /// </summary>
        public void WritePNML(XmlWriter writer)
        {
            if (parent == null)
            {
                WriteRootToolspecific(writer);
                if (ColouredNetData != null)
                    ColouredNetData.WritePNML(writer);
                return;
            }

            writer.WriteStartElement("page");
            writer.WriteAttributeString("id", id);
            XmlHelper.WriteLabel(writer, "name", name);
            XmlHelper.WriteToolspecificStart(writer);
            // The coarse transition belongs to the parent net, so this subnet looks it up there.
            // If none is found, the toolspecific block stays empty.
            CoarseTransition coarseTransition = parent.FindCoarseTransition(this);
            if (coarseTransition != null)
                coarseTransition.WritePNML(writer);
            // Closes the toolspecific element; the page stays open until after the subnets.
            writer.WriteEndElement();

            foreach (Element element in elements)
                if (element is ReferencePlace)
                    element.WritePNML(writer);
            // Coarse transitions are skipped here, because each one is written in the page of the
            // subnet it stands for.
            foreach (Element element in elements)
                if (!(element is ReferencePlace) && !(element is CoarseTransition))
                    element.WritePNML(writer);
            foreach (PetriNet subnet in subnets)
                subnet.WritePNML(writer);
            writer.WriteEndElement();
        }

        private void WriteRootToolspecific(XmlWriter writer)
        {
            XmlHelper.WriteToolspecificStart(writer);
            if (GlobalCode != null)
                writer.WriteElementString("globalcode", GlobalCode);
            XmlConfigurationCollection.Write(writer, "reward-configs", StateRewardConfigurationCollection);
            XmlConfigurationCollection.Write(writer, "event-reward-configs", EventRewardConfigurationCollection);
            XmlConfigurationCollection.Write(writer, "complex-reward-configs", ComplexRewardConfigurationCollection);
            XmlConfigurationCollection.Write(writer, "mtff-failure-configs", MtffFailureConfigurationCollection);
            XmlConfigurationCollection.Write(writer, "sensitivity-parameters", SensitivityNetParameterCollection);
            XmlConfigurationCollection.Write(writer, "sensitivity-configs", SensitivityConfigurationCollection);
            // Only the name of the current sensitivity configuration is stored.
            if (CurrentSensitivityConfiguration != null)
                writer.WriteElementString("current-sensitivity-config", CurrentSensitivityConfiguration.Name);
            writer.WriteEndElement();
        }
    }
}
