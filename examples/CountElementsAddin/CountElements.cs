using System;
using System.Linq;
using System.Windows.Forms;
using PetriNetBase;
using PetriTool;

namespace CountElementsAddin
{
    /// <summary>
    /// Example add-in: "Add-in > Statistics > Count elements" reports the places and transitions
    /// of the root net of the active window.
    /// </summary>
    [ToolVersion("1.0")]
    [AddinAuthor("PetriDotNet example")]
    public class CountElements : IPDNPlugin
    {
        private PDNAppDescriptor app;

        public void Initialize(PDNAppDescriptor appDescriptor)
        {
            app = appDescriptor;
            app.AddPluginMenuItem(@"Statistics\Count elements", OnCount);
        }

        private void OnCount(object sender, EventArgs e)
        {
            MessageBox.Show(Report(app.CurrentPetriNet), "Count elements");
        }

        /// <summary>
        /// The message shown for a net; null means no net is open.
        /// </summary>
        public static string Report(PetriNet net)
        {
            if (net == null)
                return "No net is open.";
            return string.Format("Places: {0}\nTransitions: {1}",
                net.Elements.OfType<Place>().Count(), net.Elements.OfType<Transition>().Count());
        }
    }

    /// <summary>
    /// The old-style add-in interface; PetriDotNet finds it by its name.
    /// </summary>
    public interface IPetriNetAnalyzer
    {
        void Analyze(PetriNet net, IWin32Window owner);
    }

    /// <summary>
    /// Old-style example: "Add-in > Statistics > Count edges" reports the edges of the active net.
    /// </summary>
    [MenuItemName("Count edges")]
    [MenuGroupName("Statistics")]
    public class CountEdges : IPetriNetAnalyzer
    {
        public void Analyze(PetriNet net, IWin32Window owner)
        {
            MessageBox.Show(owner, "Edges: " + net.Elements.OfType<Edge>().Count(), "Count edges");
        }
    }
}
