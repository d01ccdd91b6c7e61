using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using PetriNetBase;
using PetriTool;
using Xunit;

namespace PetriDotNet.Tests
{
    public class FormsTests
    {
        static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).Single();
        }

        /// <summary>A child window with one place, selected so the main grid holds the undo snapshot.</summary>
        static FormChild ChildWithPlace(out Place place)
        {
            FormChild child = new FormChild();
            child.MdiParent = EditingTests.NewMain(false);
            place = child.GetActualNet().AddPlace(new Point(50, 50));
            child.SelectAll();
            return child;
        }

        static Place CurrentPlace(FormChild child, string id)
        {
            return child.GetActualNet().Elements.OfType<Place>().Single(p => p.Id == id);
        }

        [Fact]
        public void DesignAreaSizeStaysAtLeastTheMinimumAndReportsOk()
        {
            FormDesignAreaSize dlg = new FormDesignAreaSize();
            dlg.DesignAreaWidth = 100;
            dlg.DesignAreaHeight = 400;
            dlg.DesignAreaMinWidth = 300;
            dlg.DesignAreaMinHeight = 200;
            dlg.Show();
            Find<NumericUpDown>(dlg, "nudHeight").Value = 250;
            Assert.Throws<System.ArgumentOutOfRangeException>(() => Find<NumericUpDown>(dlg, "nudHeight").Value = 199);
            Assert.False(dlg.ShouldChange);
            Find<Button>(dlg, "btnOK").PerformClick();
            Assert.True(dlg.ShouldChange);
            Assert.Equal(300, dlg.DesignAreaWidth);
            Assert.Equal(250, dlg.DesignAreaHeight);
        }

        [Fact]
        public void DesignAreaSizeCancelDoesNotChange()
        {
            FormDesignAreaSize dlg = new FormDesignAreaSize();
            dlg.Show();
            Find<Button>(dlg, "btnCancel").PerformClick();
            Assert.False(dlg.ShouldChange);
        }

        [Fact]
        public void ElementPropertiesEditReachesNetAndCanBeUndone()
        {
            Place place;
            FormChild child = ChildWithPlace(out place);
            FormElementProperties f = new FormElementProperties(child);
            f.SetSelectedObject(place);
            PropertyGrid grid = Find<PropertyGrid>(f, "pgProperties");

            // A grid edit writes the property, then raises PropertyValueChanged.
            place.InitialTokenCount = 3;
            typeof(PropertyGrid).GetMethod("OnPropertyValueChanged", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(grid, new object[] { new PropertyValueChangedEventArgs(null, 0) });

            child.Undo();
            Assert.Equal(0, CurrentPlace(child, place.Id).InitialTokenCount);
            f.Close();
            f.RefreshData();
        }

        [Fact]
        public void EditHelperEditReachesNetAndCanBeUndone()
        {
            Place place;
            FormChild child = ChildWithPlace(out place);
            FormEditHelper helper = new FormEditHelper(new PictureBox(), child);
            helper.SetSelectedElement(place);

            Find<NumericUpDown>(helper, "nudValue").Value = 4;
            Assert.Equal(4, place.InitialTokenCount);

            child.Undo();
            Assert.Equal(0, CurrentPlace(child, place.Id).InitialTokenCount);
        }
    }
}
