using System.Windows.Forms;
using System.ComponentModel;
using CALTEVO.Repository.API;
using CALTEVO.Repository.Shared;
namespace CALTEVO.Repository.Client
{
	public class NRSTOpenDialog
	{
		private int m_nTypeID;
		private int m_nSubTypeID;
		public OpenFileDialog openFileDialog;

		protected void CommonDialogOKCheck(object sender, System.ComponentModel.CancelEventArgs e)
		{
		}

		public NRSTOpenDialog() : this(0, 0)
		{
		}

		public NRSTOpenDialog(int nTypeID, int nSubTypeID)
		{
			m_nTypeID = nTypeID;
			m_nSubTypeID = nSubTypeID;

			openFileDialog = new OpenFileDialog();
			openFileDialog.FileOk += new System.ComponentModel.CancelEventHandler(this.CommonDialogOKCheck);
		}
	}
}
