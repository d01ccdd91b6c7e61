// Temporary skeleton of the missing windows, replaced by the real forms.
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using PetriNetBase;

namespace PetriTool
{

    public class FormEditHelper : Form
    {
        public FormEditHelper(PictureBox designArea, FormChild owner) { throw new NotImplementedException(); }
        public void SetSelectedElement(Element element) { }
        public void SetVisibility(bool visible) { }
        public void MouseMoveEventHandler(object sender, MouseEventArgs e) { }
    }



}
