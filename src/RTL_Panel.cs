using System.Windows.Forms;

namespace ATP
{
    // A panel that lays its controls out mirrored when it is right to left
    public class RTL_Panel : Panel
    {
        private const int WS_EX_LAYOUTRTL = 0x400000; //Add RTL layout
        private const int WS_EX_NOINHERITLAYOUT = 0x100000;//Disable inheritedlayout

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams parm = base.CreateParams;
                if (RightToLeft == RightToLeft.Yes)
                    parm.ExStyle = parm.ExStyle | WS_EX_LAYOUTRTL | WS_EX_NOINHERITLAYOUT;
                return parm;
            }
        }
    }
}
