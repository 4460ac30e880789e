using normeto.libs;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace normeto.opti.utilities
{
    partial class SurveyBox : Form
    {

        public enum Mode { SelectSingleOption, EnterNumericValue };

        /// <summary>
        /// Notice box that can either be a single selection box or a
        /// numeric up/down box, each with a comment field.
        /// </summary>
        /// <param name="mode">Single selection or numeric value entry.</param>
        /// <param name="title">Title for selection box.</param>
        /// <param name="text">Instructions for the user.</param>
        /// <param name="prevSelOptionIndex">Previously selected value, instantiate to the gui</param>
        /// <param name="showDialog">True to show the box as a dialog.</param>
        /// <param name="comment">Comment the user has entered.</param>
        /// <returns>The selected option (1 based) or the entered value.</returns>
        public static int ShowBox(Mode mode, string title, string text, int? prevSelOptionIndex, bool showDialog, out string comment)
        {
            return ShowBox(mode, title, text, null, prevSelOptionIndex, showDialog, out comment);
        }

        public static int ShowBox(Mode mode, string title, string text, string[] options, int? prevSelValue, bool showDialog, out string comment)
        {
           
            comment = null;
            SurveyBox scanError = new SurveyBox();

            scanError.mode = mode;
            scanError.FormClosing += scanError.this_FormClosing;
            scanError.Text = title;

            scanError.textBox1.Text = text;
            scanError.textBox1.Select(0, 0);

            //Estimate box height.
            Size size = TextRenderer.MeasureText(scanError.textBox1.Text, scanError.textBox1.Font, scanError.textBox1.Size);
            scanError.textBox1.Height = size.Height + 100;

            //Used for spacing sizes and offset for GUI elements. 
            Size formSize = new Size(scanError.Size.Width - 25, scanError.Size.Height);
            Size offsetSize = new Size(15, 14);
            Font headerFont = new Font("Arial", 10, FontStyle.Bold, GraphicsUnit.Point);
            Font bodyFont = new Font("Arial", 10, FontStyle.Regular, GraphicsUnit.Point);

            //Used to properly offset gui elements.
            float gui_x_Off = 5;
            float gui_y_Off = scanError.textBox1.Location.Y + scanError.textBox1.Size.Height + 5;
            float gui_y_Add = 5;

            //Self explanatory GUI elements.
            NumericUpDown numeric = null;

            if (mode.Equals(Mode.SelectSingleOption) && NORMETOArray.NotNullOrEmpty(options))
            {
                for (var i = 0; i < options.Length; i++)
                {
                    gui_x_Off = gui_y_Add;
                    RadioButton radioButton = new RadioButton();
                    radioButton.Tag = i + 1;

                    if (prevSelValue.HasValue && i + 1 == prevSelValue.Value) radioButton.Checked = true;

                    scanError.Controls.Add(radioButton);
                    scanError.optionRadioBtnList.Add(radioButton);
                    radioButton.Font = bodyFont;
                    radioButton.Text = options[i];
                    radioButton.AutoSize = true;
                    radioButton.Anchor = (AnchorStyles.Top | AnchorStyles.Left);

                    //Set offset properly.
                    radioButton.Location = new Point((int)gui_x_Off, (int)gui_y_Off);
                    Size s = TextRenderer.MeasureText(radioButton.Text, bodyFont, radioButton.Size);
                    gui_y_Off = gui_y_Off + radioButton.Size.Height + 5;
                    gui_x_Off = gui_y_Add;
                }
            }
            else if (mode.Equals(Mode.EnterNumericValue))
            {
                gui_x_Off = gui_y_Add;
                numeric = new NumericUpDown();
                scanError.Controls.Add(numeric);
                numeric.Font = bodyFont;
                numeric.Value = 1;
                if (prevSelValue.HasValue) numeric.Value = prevSelValue.Value;
                numeric.Increment = 1;
                numeric.AutoSize = true;
                numeric.Anchor = (AnchorStyles.Top | AnchorStyles.Left);

                numeric.Location = new Point((int)gui_x_Off, (int)gui_y_Off);
                Size s = TextRenderer.MeasureText(numeric.Text, bodyFont, numeric.Size);
                gui_y_Off = gui_y_Off + numeric.Size.Height + 5;
                gui_x_Off = gui_y_Add;
            }

            gui_x_Off = gui_y_Add;

            //Label for comment box.
            Label comLabel = new Label();
            comLabel.Font = bodyFont;
            comLabel.Text = "Comment:";
            comLabel.Location = new Point(0, (int)gui_y_Off);
            comLabel.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
            comLabel.AutoSize = true;
            scanError.Controls.Add(comLabel);

            gui_x_Off = gui_y_Add;
            gui_y_Off = gui_y_Off + comLabel.Size.Height;

            //Comment box.
            RichTextBox comBox = new RichTextBox();
            comBox.Font = bodyFont;
            comBox.Location = new Point(0, (int)gui_y_Off);
            comBox.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
            comBox.Width = scanError.textBox1.Width;
            scanError.Controls.Add(comBox);

            gui_x_Off = gui_y_Add;
            gui_y_Off = gui_y_Off + comBox.Size.Height;

            //Submit button.
            Button button = new Button();
            button.Font = bodyFont;
            button.Text = "Submit";
            button.BackColor = Color.Navy;
            button.ForeColor = Color.White;
            button.Location = new Point(0, (int)gui_y_Off);
            button.AutoSize = true;
            button.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
            button.Click += scanError.button1_Click;
            scanError.Controls.Add(button);

            //Set new form size based off of content size.
            scanError.Size = new Size(scanError.Size.Width, button.Location.Y + button.Size.Height + 40);
            scanError.MinimumSize = scanError.Size;
            scanError.MaximumSize = scanError.Size;


            //Depending on the sitution there we may not be able to show this form as a dialog.
            //ex. When there is always an open dialog. We will just fake it.
            try
            {
                if (showDialog) scanError.ShowDialog();
                else scanError.Show();
            } catch (ObjectDisposedException )
            {
                //This is the way to save ourself for now. Just handle
                //the exception. 
                return 0;
            }
            

            //Notice box has now closed.

            //Rebuild the result set to send to the caller.

            comment = comBox.Text;
            scanError.TopMost = true;
            scanError.BringToFront();
            scanError.Focus();

            //Now return the selection.
            int result = 0;

            if (mode.Equals(Mode.SelectSingleOption))
            {
                if (ValneVo.NotNullOrEmpty(scanError.optionRadioBtnList))
                {
                    for (int i = 0; i < scanError.optionRadioBtnList.Count; i++)
                    {
                        if (scanError.optionRadioBtnList[i].Checked)
                        {
                            result = i + 1;
                            break;
                        }
                    }
                }
            }
            else if (mode.Equals(Mode.EnterNumericValue)) result = (int)numeric.Value;

            return result;
        }


        //We keep track of the radio buttons to read back the selection.
        List<RadioButton> optionRadioBtnList = new List<RadioButton>();

        
        public void this_FormClosing(object sender, FormClosingEventArgs e)
        {

            if (mode.Equals(Mode.SelectSingleOption))
            {
                //Check to see if one of the single selection options was
                //was chosen.
                bool found = false;
                foreach (RadioButton rb in optionRadioBtnList)
                {
                    if (rb.Checked)
                    {
                        found = true;
                        break;
                    }
                }

                //There has been an error, keep the dialog open.
                if (!found)
                {
                    e.Cancel = true;
                }
            }
        }


        private Mode mode;


        public SurveyBox()
        {
            InitializeComponent();
            StartPosition = FormStartPosition.CenterParent;
            CrystalGUI.updateGUIcolors(this);
        }

        private void button1_Click(object sender, EventArgs e)
        {
            Close();
        }

        protected override void OnShown(EventArgs e)
        {
            TopLevel = true;
            TopMost = true;
            base.OnShown(e);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SurveyBox));
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.submit_btn = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // textBox1
            // 
            this.textBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.textBox1.BackColor = System.Drawing.Color.White;
            this.textBox1.ForeColor = System.Drawing.Color.Navy;
            this.textBox1.Location = new System.Drawing.Point(3, 2);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.textBox1.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBox1.Size = new System.Drawing.Size(553, 284);
            this.textBox1.TabIndex = 4;
            // 
            // submit_btn
            // 
            this.submit_btn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.submit_btn.Location = new System.Drawing.Point(480, 289);
            this.submit_btn.Name = "submit_btn";
            this.submit_btn.Size = new System.Drawing.Size(75, 23);
            this.submit_btn.TabIndex = 1;
            this.submit_btn.Text = "Submit";
            this.submit_btn.UseVisualStyleBackColor = true;
            this.submit_btn.Visible = false;
            this.submit_btn.Click += new System.EventHandler(this.button1_Click);
            // 
            // SurveyBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(558, 313);
            this.Controls.Add(this.submit_btn);
            this.Controls.Add(this.textBox1);
            this.ForeColor = System.Drawing.Color.Navy;
            this.Icon = System.Drawing.SystemIcons.Application; // no .resx holds the form icon
            this.Name = "SurveyBox";
            this.Text = "Title";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Button submit_btn;
    }
}
