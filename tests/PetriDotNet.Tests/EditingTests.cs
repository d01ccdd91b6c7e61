using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using PetriNetBase;
using PetriTool;
using Xunit;

namespace PetriDotNet.Tests
{
    /// <summary>
    /// Edits through the child window as FormMain opens it.
    /// </summary>
    public class EditingTests
    {
        /// <summary>
        /// The main window as Main makes it, after setting the command-line arguments.
        /// </summary>
        internal static FormMain NewMain(bool consoleCommands, params string[] args)
        {
            typeof(FormMain).GetProperty("CmdLineArguments").SetValue(null, new List<string>(args));
            return new FormMain(consoleCommands);
        }

        internal static FormChild NewChild(out FormMain main)
        {
            main = NewMain(false);
            main.InvokeCommand(Commands.cmd_new);
            return (FormChild)main.MdiChildren.Last();
        }

        /// <summary>A shown main window, its welcome box answered, with one new net.</summary>
        internal static FormChild ShownChild(out FormMain main)
        {
            using (new AddinTests.Dialogs())
            {
                main = NewMain(false);
                main.Show();
                main.InvokeCommand(Commands.cmd_new);
            }
            return (FormChild)main.MdiChildren.Last();
        }

        [Fact]
        public void UndoAndRedoRestoreTheNet()
        {
            FormMain main;
            FormChild child = NewChild(out main);
            child.AddPlaceWithoutAreaCheck(new Point(50, 50));
            child.AddTransitionWithoutAreaCheck(new Point(150, 50));
            Assert.Equal(2, child.GetActualNet().Elements.Count);

            child.Undo();
            Assert.Single(child.GetActualNet().Elements);
            child.Redo();
            Assert.Equal(2, child.GetActualNet().Elements.Count);
            main.Dispose();
        }

        [Fact]
        public void PastingACoarseTransitionCopiesItsSubnet()
        {
            FormMain main;
            FormChild child = NewChild(out main);
            PetriNet net = child.GetActualNet();
            Place place = child.AddPlaceWithoutAreaCheck(new Point(60, 60));
            PetriNet subnet = net.AddSubnet();
            CoarseTransition ct = net.AddCoarseTransition(new Point(160, 60), subnet);
            net.CreateReferencePlaceInSubnet(place, ct, VisualEdge.VisualEdgeDirection.OnlyIn, new List<Point>());
            subnet.AddTransition(new Point(100, 100), TransitionOrientation.Horizontal);

            child.SelectAll();
            child.CopyToClipboard(true);
            child.PasteFromClipboard();

            Assert.Equal(2, net.Subnets.Count);
            Assert.Equal(2, net.Elements.OfType<Place>().Count());
            Assert.Equal(2, net.Subnets[1].Elements.Count(e => e is Node));
            List<string> ids = net.AllElements().Select(e => e.Id).ToList();
            Assert.Equal(ids.Count, ids.Distinct().Count());
            main.Dispose();
        }

        [Fact]
        public void PastedEdgesGetIdsOfTheTargetNet()
        {
            FormMain main;
            FormChild child = NewChild(out main);
            PetriNet net = child.GetActualNet();
            net.AddEdge(child.AddPlaceWithoutAreaCheck(new Point(50, 50)), child.AddTransitionWithoutAreaCheck(new Point(150, 50)), new List<Point>());

            child.SelectAll();
            child.CopyToClipboard(true);
            child.PasteFromClipboard();
            child.PasteFromClipboard();

            List<string> ids = net.AllElements().Select(e => e.Id).ToList();
            Assert.Equal(9, ids.Count);
            Assert.Equal(ids.Count, ids.Distinct().Count());
            main.Dispose();
        }

        [Fact]
        public void ExportWritesTheCanvasAsSvgAndPng()
        {
            FormMain main;
            FormChild child = NewChild(out main);
            Place place = child.AddPlaceWithoutAreaCheck(new Point(50, 50));
            place.InitialTokenCount = 7;
            place.NameVisible = true;
            string svg = Path.Combine(Path.GetTempPath(), "petridotnet-export.svg");
            string png = Path.Combine(Path.GetTempPath(), "petridotnet-export.png");

            child.SavePetriNetToSVG(svg);
            child.SavePetriNetToBitmap(png);

            XmlDocument document = new XmlDocument();
            document.Load(svg);
            Assert.Equal("svg", document.DocumentElement.LocalName);
            Assert.Equal(new[] { "7", place.Name }, document.GetElementsByTagName("text").Cast<XmlNode>().Select(n => n.InnerText));
            Assert.Single(document.GetElementsByTagName("ellipse").Cast<XmlElement>(), e => e.GetAttribute("rx") == "12" && e.GetAttribute("fill") == "none");
            Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, File.ReadAllBytes(png).Take(4));
            main.Dispose();
        }
    }
}
