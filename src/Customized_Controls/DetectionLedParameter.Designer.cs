 namespace ATP.Customized_Controls
 {
     partial class DetectionLedParameter
     {
         /// <summary> 
         /// Required designer variable.
         /// </summary>
         private System.ComponentModel.IContainer components = null;
 
         /// <summary> 
         /// Clean up any resources being used.
         /// </summary>
         /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
         protected override void Dispose(bool disposing)
         {
             if (disposing && (components != null))
             {
                 components.Dispose();
             }
             base.Dispose(disposing);
         }
 
         #region Component Designer generated code
 
         /// <summary> 
         /// Required method for Designer support - do not modify 
         /// the contents of this method with the code editor.
         /// </summary>
         private void InitializeComponent()
         {
             this.ledBulb1 = new Bulb.LedBulb();
             this.lblLedName = new System.Windows.Forms.Label();
             this.SuspendLayout();
             // 
             // ledBulb1
             // 
             this.ledBulb1.Dock = System.Windows.Forms.DockStyle.Right;
             this.ledBulb1.Location = new System.Drawing.Point(63, 0);
             this.ledBulb1.Name = "ledBulb1";
             this.ledBulb1.On = true;
             this.ledBulb1.Size = new System.Drawing.Size(13, 16);
             this.ledBulb1.TabIndex = 0;
             this.ledBulb1.Text = "ledBulb1";
             // 
             // lblLedName
             // 
             this.lblLedName.AutoSize = true;
             this.lblLedName.Dock = System.Windows.Forms.DockStyle.Right;
             this.lblLedName.Location = new System.Drawing.Point(0, 0);
             this.lblLedName.Name = "lblLedName";
             this.lblLedName.Size = new System.Drawing.Size(63, 13);
             this.lblLedName.TabIndex = 1;
             this.lblLedName.Text = "lblLedName";
             this.lblLedName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
             // 
             // DetectionLedParameter
             // 
             this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
             this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
             this.AutoSize = true;
             this.BackColor = System.Drawing.Color.White;
             this.Controls.Add(this.lblLedName);
             this.Controls.Add(this.ledBulb1);
             this.Name = "DetectionLedParameter";
             this.Size = new System.Drawing.Size(76, 16);
             this.ResumeLayout(false);
             this.PerformLayout();
 
         }
 
         #endregion
 
         private Bulb.LedBulb ledBulb1;
         private System.Windows.Forms.Label lblLedName;

         private const int WS_EX_LAYOUTRTL = 0x400000; //Add RTL layout
         private const int WS_EX_NOINHERITLAYOUT = 0x100000;//Disable inheritedlayout
        
         protected override System.Windows.Forms.CreateParams CreateParams
         {
             get
             {
                 System.Windows.Forms.CreateParams parm = base.CreateParams;
                 if (RightToLeft == System.Windows.Forms.RightToLeft.Yes)
                     parm.ExStyle = parm.ExStyle | WS_EX_LAYOUTRTL | WS_EX_NOINHERITLAYOUT;
                 return parm;
             }
         }
     }
 }
