/*
 * Tests dialogs and child-window forms directly: the design-area size dialog, the options dialog's
 * effect on menus and on the edit helper, undoable edits from the property grid and the edit
 * helper, and the exit prompt. Find looks a control up by name anywhere below a parent and
 * requires exactly one match. MenuItemOf reads a private menu field of FormMain by reflection.
 * ChildWithPlace gives a child window with one selected place, hosted in a new main window.
 * CurrentPlace fetches a place by id from the net the child shows now, so checks made after an
 * undo see that net.
 */
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using PetriNetBase;
using PetriTool;
using PetriTool.Properties;
using Xunit;

namespace PetriDotNet.Tests
{
    public class FormsTests
    {
        internal static T Find<T>(Control parent, string name) where T : Control
        {
            // The search includes nested controls, and Single throws unless exactly one control
            // has the name.
            return (T)parent.Controls.Find(name, true).Single();
        }

        internal static MenuItem MenuItemOf(FormMain main, string name)
        {
            return (MenuItem)typeof(FormMain).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(main);
        }

        /// <summary>A child window with one place, selected so the main grid holds the undo snapshot.</summary>
        static FormChild ChildWithPlace(out Place place)
        {
            FormChild child = new FormChild();
            // The child gets a new, unshown main window as its MDI parent.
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
            // Width 100 is below the minimum of 300, so OK reports 300. Height 400 is replaced by
            // 250, which is allowed because it is above the minimum of 200.
            dlg.DesignAreaWidth = 100;
            dlg.DesignAreaHeight = 400;
            dlg.DesignAreaMinWidth = 300;
            dlg.DesignAreaMinHeight = 200;
            dlg.Show();
            Find<NumericUpDown>(dlg, "nudHeight").Value = 250;
            // 199 is below the minimum of 200, and the control rejects it.
            Assert.Throws<System.ArgumentOutOfRangeException>(() => Find<NumericUpDown>(dlg, "nudHeight").Value = 199);
            // ShouldChange stays false until OK is pressed.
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
        public void OptionsOkKeepsTheNetCommandsAndOneEditHelper()
        {
            FormMain main;
            EditingTests.ShownChild(out main);
            // Helpers left open by earlier tests are counted first, so only the increase is
            // checked.
            int helpers = Application.OpenForms.OfType<FormEditHelper>().Count();
            Settings.Default.EditHelperFormEnabled = true;
            try
            {
                using (new AddinTests.Dialogs(f => Find<Button>(f, "btnOK").PerformClick()))
                {
                    main.InvokeCommand(Commands.cmd_showoptions);
                    // Running Options twice with OK must leave just one added edit helper.
                    main.InvokeCommand(Commands.cmd_showoptions);
                    // With a net open, the Save item is enabled.
                    Assert.True(MenuItemOf(main, "mnuFileSave").Enabled);
                    Assert.Equal(helpers + 1, Application.OpenForms.OfType<FormEditHelper>().Count());

                    Settings.Default.EditHelperFormEnabled = false;
                    main.InvokeCommand(Commands.cmd_close);
                    main.InvokeCommand(Commands.cmd_showoptions);
                    // After the net is closed, the same OK leaves Save disabled.
                    Assert.False(MenuItemOf(main, "mnuFileSave").Enabled);
                }
            }
            finally
            {
                // Options > OK saves the settings; the next run starts without the helper.
                Settings.Default.EditHelperFormEnabled = false;
                Settings.Default.Save();
            }
            main.Dispose();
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

            // The undo restores the token count from before the grid edit.
            child.Undo();
            Assert.Equal(0, CurrentPlace(child, place.Id).InitialTokenCount);
            f.Close();
            // RefreshData is called after Close and must not throw.
            f.RefreshData();
        }

        [Fact]
        public void EditHelperEditReachesNetAndCanBeUndone()
        {
            Place place;
            FormChild child = ChildWithPlace(out place);
            FormEditHelper helper = new FormEditHelper(new PictureBox(), child);
            helper.SetSelectedElement(place);

            // Setting the numeric control writes the token count to the place right away.
            Find<NumericUpDown>(helper, "nudValue").Value = 4;
            Assert.Equal(4, place.InitialTokenCount);

            child.Undo();
            Assert.Equal(0, CurrentPlace(child, place.Id).InitialTokenCount);
        }

        [Fact]
        public void ExitAsksForAnUnsavedNetAndACancelKeepsIt()
        {
            FormMain main;
            FormChild child = EditingTests.ShownChild(out main);
            child.AddPlaceWithoutAreaCheck(new Point(50, 50));
            // Cancelling the unsaved-changes question stops the exit.
            using (new AddinTests.Dialogs(f => f.DialogResult = DialogResult.Cancel))
                main.InvokeCommand(Commands.cmd_exit);
            Assert.False(child.IsDisposed);
            // The child and its single place stay as they were.
            Assert.Single(child.GetActualNet().Elements);
            main.Dispose();
        }
    }
}
