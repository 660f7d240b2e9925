/*
 * Builds a grid of labels in code: a header row of table numbers, then one row for each Dsp_Name
 * value with a label for each table. Update_Dsp_Status fills the cells from a DSP_Tables_Response,
 * and Clear_In_Details puts the placeholder back. The control sizes itself to fit the grid.
 */
using System.Drawing;
using System.Windows.Forms;
using DSP;

namespace ATP.Customized_Controls
{
    /// <summary>
    /// The DSP tables status: a row for each DSP, a column for each of its tables (VALID green, INVALID red)
    /// </summary>
    public class Dsp_Tables_Control : UserControl
    {
        public class Dsp_Data
        {
            public Dsp_Name dspName;
            public Label[] lblFields = new Label[DSP_Tables_Response.NOF_TABLES];
        }

        private const string NO_DETAILS = "---";

        /// <summary>
        /// Row i is the Dsp_Name whose numeric value is i, from 0 up to NOF - 1.
        /// </summary>
        public Dsp_Data[] m_dspData = new Dsp_Data[(int)Dsp_Name.NOF];

        public Dsp_Tables_Control()
        {
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            for (int table = 0; table < DSP_Tables_Response.NOF_TABLES; table++)
                AddLabel("Table " + (table + 1), 1 + table, 0);
            for (int i = 0; i < m_dspData.Length; i++)
            {
                m_dspData[i] = new Dsp_Data();
                m_dspData[i].dspName = (Dsp_Name)i;
                // The row header is the enum name with its underscores shown as spaces.
                AddLabel(m_dspData[i].dspName.ToString().Replace('_', ' '), 0, 1 + i);
                for (int table = 0; table < DSP_Tables_Response.NOF_TABLES; table++)
                    m_dspData[i].lblFields[table] = AddLabel(NO_DETAILS, 1 + table, 1 + i);
            }
        }

        // AutoSize: the tables' own size, whatever size the caller sets
        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            // With AutoSize on, the width and height passed in are ignored in favour of the
            // preferred size, which wraps the labels.
            Size size = AutoSize ? GetPreferredSize(Size.Empty) : new Size(width, height);
            base.SetBoundsCore(x, y, size.Width, size.Height, specified);
        }

        private Label AddLabel(string text, int column, int row)
        {
            Label lbl = new Label();
            lbl.Text = text;
            lbl.Location = new Point(70 + column * 110, row * 28);     // the caller lays the control's first 68 pixels under the parameters list
            // A cell at column c, row r sits at x = 70 + 110c, y = 28r. For example, table 2 of
            // the first DSP (column 2, row 1) sits at (290, 28); the 105 by 24 size leaves gaps of
            // 5 and 4 pixels.
            lbl.Size = new Size(105, 24);
            lbl.RightToLeft = RightToLeft.No;
            Controls.Add(lbl);
            return lbl;
        }

        public void Update_Dsp_Status(DSP_Tables_Response dspTablesResponse)
        {
            foreach (Dsp_Data data in m_dspData)
            {
                FieldValue[] fields = dspTablesResponse.GetFields(data.dspName);
                for (int table = 0; table < fields.Length; table++)
                {
                    data.lblFields[table].Text = fields[table].ToString();
                    // Values other than VALID and INVALID show in black.
                    data.lblFields[table].ForeColor = fields[table] == FieldValue.VALID ? Color.Green : fields[table] == FieldValue.INVALID ? Color.Red : Color.Black;
                }
            }
        }

        public void Clear_In_Details()
        {
            foreach (Dsp_Data data in m_dspData)
                foreach (Label lbl in data.lblFields)
                {
                    lbl.Text = NO_DETAILS;
                    lbl.ForeColor = Color.Black;
                }
        }
    }
}
