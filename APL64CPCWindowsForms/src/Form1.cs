/*
 * Fills the form's six text boxes once, when InitializeComponent's Load handler runs, with the six
 * strings that CpcWsidInfo.WsidAndOtherInfo returns as a tuple.
 */
using APL64CpcWsidInfo;

namespace APL64_CPC_WindowsForms
{
    public partial class Form1 : Form
    {

        public Form1()
        {
            InitializeComponent();
        }

        private void Form1_Load(object sender, EventArgs e)
        {
            // The tuple is deconstructed by position, so its element order must match the text
            // boxes assigned below.
            CpcWsidInfo cpcInfo = new();
            (
            string wsid,
            string exePath,
            string userPath,
            string chDir,
            string wsName,
            string acbd
            ) = cpcInfo.WsidAndOtherInfo();

            textBoxWSID.Text = wsid;
            textBoxEXEPATH.Text = exePath;
            textBoxUSERPATH.Text = userPath;
            textBoxCHDIR.Text = chDir;
            textBoxWSNAME.Text = wsName;
            textBoxACBD.Text = acbd;
        }
    }
}
