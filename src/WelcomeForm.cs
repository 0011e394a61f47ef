/*
 * On load, replaces each "$Key" text of the window's direct child controls, and of its own title,
 * with the resource string of the current UI culture.
 */
using System;
using System.Windows.Forms;

namespace zalvaRel
{
    /// <summary>
    /// The window shown on the first run.
    /// </summary>
    public partial class WelcomeForm : Form
    {
        public WelcomeForm()
        {
            InitializeComponent();
        }

        private void WelcomeForm_Load(object sender, EventArgs e)
        {
            foreach (Control component in Controls)
                component.LocalizeStrings();
            Text = Text.Localize();
        }
    }
}
