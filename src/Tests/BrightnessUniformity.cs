/*
 * Runs a manual brightness-uniformity check. The operator sends a command sequence that shows five
 * white squares at maximum brightness, types five photometer readings into the odd-numbered text
 * boxes, and presses the start button to compute (max − min) / ((max + min) / 2). The single
 * parameter passes when that value is below 0.25. InitializeTest resets the parameter and sets the
 * five boxes to "0". LoadFromXml and SaveToXml round-trip the five readings as BRT1 to BRT5 under
 * the base class's Parameters element, next to the stored result.
 */
using System;
using System.Xml;
using System.Windows.Forms;

namespace  ATP.Tests
{
	/// <summary>
	/// Brightness uniformity test screen.
	/// </summary>
	public class BrightnessUniformity : GeneralTestForm
	{
		/// <summary>
		/// Display commands in send order. The constructor registers each one as a start-up
		/// command, and btnCommand1_Click resends the whole list.
		/// </summary>
		private System.Collections.Generic.List<byte[]> m_arBrightness_Uniformity_Commands = new System.Collections.Generic.List<byte[]>();

		/// <summary>
		/// Only txt1, txt3, txt5, txt7 and txt9 hold readings. Index i maps to XML element
		/// BRT(i+1), so txt5 is stored as BRT3. The even-numbered boxes stay hidden, as the
		/// designer leaves them.
		/// </summary>
		private TextBox[] m_artxtBrightness = null;
		private TextBox txt1;
		private TextBox txt9;
		private TextBox txt8;
		private TextBox txt7;
		private TextBox txt6;
		private TextBox txt5;
		private TextBox txt4;
		private TextBox txt3;
		private TextBox txt2;
		private Label lblUniformityText;
		private Label lblUniformity;
	
		protected Button btnCommand1;

		public BrightnessUniformity() : base(true,true) {
			InitializeComponent();

			SetTestName("Brightness Uniformity Test");

			m_artxtBrightness = new TextBox[5] 
				{txt1, txt3, txt5, txt7, txt9};

			// The 0.25 limit is compared with a strict less-than in btnStartTest_Click, so exactly
			// 0.25 fails.
			m_arParameters.Add(new ParameterStruct("Brightness uniformity","",0,0.25M, ParameterComparison.UseMaxValue,"< 0.25"));

			toolTipExpectedResults.SetToolTip(lblUniformityText, EXPECTED_RESULT + this.m_arParameters[0].paramExpectedResultPrint);

			m_arBrightness_Uniformity_Commands.Add(COM_SHOW_DSP_A);
			m_arBrightness_Uniformity_Commands.Add(COM_DSP_A_OSD_CLR_SCR);
			m_arBrightness_Uniformity_Commands.Add(COM_DSP_A_BAR_CLR_SCR); 			
			m_arBrightness_Uniformity_Commands.Add(COM_MAX_BRIGHTNESS);
			m_arBrightness_Uniformity_Commands.Add(COM_DSP_A_NO_LAYER_REPEAT);
			m_arBrightness_Uniformity_Commands.AddRange(COM_DSP_A_BRIGHTNESS_UNIFORMITY);

			for (int i = 0; i < m_arBrightness_Uniformity_Commands.Count; i++)
				this.AddStartUpCommand(m_arBrightness_Uniformity_Commands[i]);
		}

		public override void InitializeTest()
		{
			base.InitializeTest ();
			
			SetTestText("1.  לחץ על לחצן \"BRT Uniformity\" בתוכנת ה - ATP." + Environment.NewLine + 
						"2.  וודא שביחידה מוצג מסך עם 5 ריבועים לבנים בבהירות מקסימלית." + Environment.NewLine + 
						"3.\t   מדוד את עוצמת התאורה באמצעות Photometer במרחק של 1 מטר מהצג ב - 5 הריבועים הלבנים והזן את תוצאות המדידה בהתאמה." + Environment.NewLine +
						"4.  לחץ על לחצן \"חשב תוצאה\" וודא תוצאת הנוסחה קטנה מ 0.25 וקבלת הודעת PASS.");

			this.btnStartTest.Text="חשב תוצאה";
			ParameterStruct paramBrightness_Uniformity = this.m_arParameters[0];
			// The entry is read into a local, reset to value 0 and Unexecuted, and stored back at
			// index 0. btnStartTest_Click uses the same read-modify-store pattern.
			paramBrightness_Uniformity.paramValue = 0;
			paramBrightness_Uniformity.paramStatus = TestStatus.Unexecuted;
			this.m_arParameters[0] = paramBrightness_Uniformity;
			this.lblUniformity.Text=NOT_TESTED;

			for (int i = 0; i< this.m_artxtBrightness.Length; i++)
			{
				m_artxtBrightness[i].Visible = true;
				m_artxtBrightness[i].Text = "0";
			}
		}

		public override void LoadFromXml(XmlNode node) 
		{
			try
			{
				base.LoadFromXml (node);
				
				// load back image brightness result
				ParameterStruct paramBrightnessUniformity = this.m_arParameters[0];
				// Unexecuted shows the not-tested text. Otherwise the saved value is shown with up
				// to four decimals, e.g. 0.2 as "0.2".
				if (paramBrightnessUniformity.paramStatus==TestStatus.Unexecuted)
					this.lblUniformity.Text = NOT_TESTED;
				else
					this.lblUniformity.Text = String.Format("{0:0.####}",paramBrightnessUniformity.paramValue);
					
				//load back params
				for (int i =0; i< this.m_artxtBrightness.Length; i++) 
				{
					// Expects BRT1 to BRT5 under Parameters. A missing element makes the indexer
					// return null, so the InnerText access throws and the catch passes the
					// exception to the caller.
					m_artxtBrightness[i].Text= node["Parameters"]["BRT"+Convert.ToString(i+1)].InnerText;
				}
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}

		public override XmlElement SaveToXml(XmlDocument doc) 
		{
			try
			{
				XmlElement elementParameter = null;

				XmlElement element = base.SaveToXml(doc);

				for (int i = 0; i< this.m_artxtBrightness.Length; i++) 
				{
					elementParameter = doc.CreateElement("BRT"+Convert.ToString(i+1));
					elementParameter.InnerText = m_artxtBrightness[i].Text.Trim();
					element["Parameters"].AppendChild(elementParameter);
				}

				return element;
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}

		private void txt_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Accepts digits, backspace (char 8) and one decimal point per box. A second '.' or
			// any other key is swallowed by setting Handled.
			if (e.KeyChar == '.')
			{
				if (((TextBox)sender).Text.IndexOf('.') >= 0)
					e.Handled = true;
			}
			else if( !Char.IsNumber(e.KeyChar) && e.KeyChar != ((char)8))
				e.Handled = true;
		}

		private void btnStartTest_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Any blank box stops the calculation with a message in the form's reading
				// direction.
				for (int nTxtIndex = 0; nTxtIndex < 5; nTxtIndex++)
				{
					if (m_artxtBrightness[nTxtIndex].Text.Trim()=="")
					{
						if (this.RightToLeft==RightToLeft.Yes)
							MessageBox.Show("לא מולאו כל הפרמטרים הדרושים לבדיקה","Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
						else
							MessageBox.Show("Please enter all the required parameters","Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
						return;
					}
				}

				decimal brightness_max = ParseDecimal(m_artxtBrightness[0].Text.Trim());
				decimal brightness_min = brightness_max;
				// Tracks the extremes over all five readings. Example: 100, 90, 95, 110, 105 give
				// max 110 and min 90, so uniformity is 20 / 100 = 0.2, which passes.
				for (int i = 1; i < 5; i++)
				{
					brightness_max = Math.Max(brightness_max, ParseDecimal(m_artxtBrightness[i].Text.Trim()));
					brightness_min = Math.Min(brightness_min, ParseDecimal(m_artxtBrightness[i].Text.Trim()));
				}

				ParameterStruct paramBrightness_Uniformity = this.m_arParameters[0];
				// When max + min is zero, as with all readings left at the initial "0", decimal
				// division throws DivideByZeroException. The catch below shows its message and the
				// status is left unchanged.
				paramBrightness_Uniformity.paramValue = (brightness_max - brightness_min) / ((brightness_max + brightness_min) / 2) ;
				lblUniformity.Text = String.Format("{0:0.####}",paramBrightness_Uniformity.paramValue);
				// check maximum level
				if (paramBrightness_Uniformity.paramValue < paramBrightness_Uniformity.paramMaxValue)
				{
					this.SetPass();
					paramBrightness_Uniformity.paramStatus = TestStatus.Pass;
				}
				else
				{
					paramBrightness_Uniformity.paramStatus = TestStatus.Fail;
					this.SetFail();
				}

				this.m_arParameters[0] = paramBrightness_Uniformity;
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message,"Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}

		private void btnCommand1_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (Is_Com_Close())
				{
					MessageBox.Show("Can't perform the test. " + this.Get_Connection_State() + "!"
						,"Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
					return;
				}

				((Button)sender).Enabled = false;

				// Commands go out in list order, and the loop stops at the first communication
				// error, skipping the rest. The button stays disabled meanwhile so a second run
				// can't start.
				for (int i= 0; i < m_arBrightness_Uniformity_Commands.Count; i++)
				{
					SerialCommunication.ComError commError;

					this.SendBcomMessage(m_arBrightness_Uniformity_Commands[i], true, out commError);

					if (commError != SerialCommunication.ComError.NoError)
					{
						MessageBox.Show(commError.ToString(),"Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
						break;
					}
				}

				((Button)sender).Enabled = true;

				// Moves focus to the first reading box, ready for the operator to type
				// measurements.
				this.txt1.Focus();

			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message,"Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}
		#region Designer Section
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		private void InitializeComponent()
		{
			this.txt1 = new System.Windows.Forms.TextBox();
			this.txt9 = new System.Windows.Forms.TextBox();
			this.txt8 = new System.Windows.Forms.TextBox();
			this.txt7 = new System.Windows.Forms.TextBox();
			this.txt6 = new System.Windows.Forms.TextBox();
			this.txt5 = new System.Windows.Forms.TextBox();
			this.txt4 = new System.Windows.Forms.TextBox();
			this.txt3 = new System.Windows.Forms.TextBox();
			this.txt2 = new System.Windows.Forms.TextBox();
			this.lblUniformityText = new System.Windows.Forms.Label();
			this.lblUniformity = new System.Windows.Forms.Label();
			this.btnCommand1 = new System.Windows.Forms.Button();
			this.groupBoxTestResult.SuspendLayout();
			this.panelTestText.SuspendLayout();
			this.SuspendLayout();
			// 
			// btnStartTest
			// 
			this.btnStartTest.Text = "Compute result";
			this.btnStartTest.Click += new System.EventHandler(this.btnStartTest_Click);
			// 
			// txt1
			// 
			this.txt1.Location = new System.Drawing.Point(258, 296);
			this.txt1.Name = "txt1";
			this.txt1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.txt1.Size = new System.Drawing.Size(70, 22);
			this.txt1.TabIndex = 0;
			this.txt1.Visible = false;
			this.txt1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txt_KeyPress);
			// 
			// txt9
			// 
			this.txt9.Location = new System.Drawing.Point(474, 382);
			this.txt9.Name = "txt9";
			this.txt9.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.txt9.Size = new System.Drawing.Size(70, 22);
			this.txt9.TabIndex = 8;
			this.txt9.Visible = false;
			this.txt9.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txt_KeyPress);
			// 
			// txt8
			// 
			this.txt8.Location = new System.Drawing.Point(366, 382);
			this.txt8.Name = "txt8";
			this.txt8.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.txt8.Size = new System.Drawing.Size(70, 22);
			this.txt8.TabIndex = 7;
			this.txt8.Visible = false;
			this.txt8.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txt_KeyPress);
			// 
			// txt7
			// 
			this.txt7.Location = new System.Drawing.Point(258, 382);
			this.txt7.Name = "txt7";
			this.txt7.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.txt7.Size = new System.Drawing.Size(70, 22);
			this.txt7.TabIndex = 6;
			this.txt7.Visible = false;
			this.txt7.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txt_KeyPress);
			// 
			// txt6
			// 
			this.txt6.Location = new System.Drawing.Point(474, 339);
			this.txt6.Name = "txt6";
			this.txt6.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.txt6.Size = new System.Drawing.Size(70, 22);
			this.txt6.TabIndex = 5;
			this.txt6.Visible = false;
			this.txt6.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txt_KeyPress);
			// 
			// txt5
			// 
			this.txt5.Location = new System.Drawing.Point(366, 339);
			this.txt5.Name = "txt5";
			this.txt5.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.txt5.Size = new System.Drawing.Size(70, 22);
			this.txt5.TabIndex = 4;
			this.txt5.Visible = false;
			this.txt5.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txt_KeyPress);
			// 
			// txt4
			// 
			this.txt4.Location = new System.Drawing.Point(258, 339);
			this.txt4.Name = "txt4";
			this.txt4.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.txt4.Size = new System.Drawing.Size(70, 22);
			this.txt4.TabIndex = 3;
			this.txt4.Visible = false;
			this.txt4.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txt_KeyPress);
			// 
			// txt3
			// 
			this.txt3.Location = new System.Drawing.Point(474, 296);
			this.txt3.Name = "txt3";
			this.txt3.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.txt3.Size = new System.Drawing.Size(70, 22);
			this.txt3.TabIndex = 2;
			this.txt3.Visible = false;
			this.txt3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txt_KeyPress);
			// 
			// txt2
			// 
			this.txt2.Location = new System.Drawing.Point(366, 296);
			this.txt2.Name = "txt2";
			this.txt2.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.txt2.Size = new System.Drawing.Size(70, 22);
			this.txt2.TabIndex = 1;
			this.txt2.Visible = false;
			this.txt2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txt_KeyPress);
			// 
			// lblUniformityText
			// 
			this.lblUniformityText.AutoSize = true;
			this.lblUniformityText.Location = new System.Drawing.Point(17, 453);
			this.lblUniformityText.Name = "lblUniformityText";
			this.lblUniformityText.Size = new System.Drawing.Size(136, 16);
			this.lblUniformityText.TabIndex = 22;
			this.lblUniformityText.Text = "Brightness uniformity :";
			// 
			// lblUniformity
			// 
			this.lblUniformity.AutoSize = true;
			this.lblUniformity.Location = new System.Drawing.Point(159, 453);
			this.lblUniformity.Name = "lblUniformity";
			this.lblUniformity.Size = new System.Drawing.Size(81, 16);
			this.lblUniformity.TabIndex = 23;
			this.lblUniformity.Text = "lblUniformity";
			// 
			// btnCommand1
			// 
			this.btnCommand1.Location = new System.Drawing.Point(20, 234);
			this.btnCommand1.Name = "btnCommand1";
			this.btnCommand1.Size = new System.Drawing.Size(197, 30);
			this.btnCommand1.TabIndex = 31;
			this.btnCommand1.Text = "BRT Uniformity";
			this.btnCommand1.UseVisualStyleBackColor = true;
			this.btnCommand1.Click += new System.EventHandler(this.btnCommand1_Click);
			// 
			// BrightnessUniformity
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
			this.Controls.Add(this.btnCommand1);
			this.Controls.Add(this.lblUniformity);
			this.Controls.Add(this.lblUniformityText);
			this.Controls.Add(this.txt2);
			this.Controls.Add(this.txt3);
			this.Controls.Add(this.txt4);
			this.Controls.Add(this.txt5);
			this.Controls.Add(this.txt6);
			this.Controls.Add(this.txt7);
			this.Controls.Add(this.txt8);
			this.Controls.Add(this.txt9);
			this.Controls.Add(this.txt1);
			this.Name = "BrightnessUniformity";
			this.Controls.SetChildIndex(this.panelTestText, 0);
			this.Controls.SetChildIndex(this.lblTestNote, 0);
			this.Controls.SetChildIndex(this.txtGlobalDetails, 0);
			this.Controls.SetChildIndex(this.lblGlobalDetails, 0);
			this.Controls.SetChildIndex(this.txt1, 0);
			this.Controls.SetChildIndex(this.btnStartTest, 0);
			this.Controls.SetChildIndex(this.groupBoxTestResult, 0);
			this.Controls.SetChildIndex(this.txt9, 0);
			this.Controls.SetChildIndex(this.txt8, 0);
			this.Controls.SetChildIndex(this.txt7, 0);
			this.Controls.SetChildIndex(this.txt6, 0);
			this.Controls.SetChildIndex(this.txt5, 0);
			this.Controls.SetChildIndex(this.txt4, 0);
			this.Controls.SetChildIndex(this.txt3, 0);
			this.Controls.SetChildIndex(this.txt2, 0);
			this.Controls.SetChildIndex(this.lblUniformityText, 0);
			this.Controls.SetChildIndex(this.lblUniformity, 0);
			this.Controls.SetChildIndex(this.btnCommand1, 0);
			this.groupBoxTestResult.ResumeLayout(false);
			this.groupBoxTestResult.PerformLayout();
			this.panelTestText.ResumeLayout(false);
			this.panelTestText.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
