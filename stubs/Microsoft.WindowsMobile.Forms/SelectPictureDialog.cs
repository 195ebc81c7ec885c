// Stand-in for the Windows Mobile SDK's Microsoft.WindowsMobile.Forms, a device library that can't
// be had on the desktop. It holds only SelectPictureDialog with the members the program calls, and
// opens the desktop's file dialog for an image.
using System.ComponentModel;
using System.Windows.Forms;

namespace Microsoft.WindowsMobile.Forms
{
	public class SelectPictureDialog : Component
	{
		private string m_fileName = string.Empty;
		private string m_title = string.Empty;

		public string Title
		{
			get { return m_title; }
			set { m_title = value; }
		}

		/// <summary>
		/// The picture's file once ShowDialog has returned OK.
		/// </summary>
		public string FileName
		{
			get { return m_fileName; }
		}

		public DialogResult ShowDialog()
		{
			using (OpenFileDialog dialog = new OpenFileDialog())
			{
				dialog.Title = m_title;
				dialog.Filter = "Pictures|*.png;*.jpg;*.jpeg;*.gif;*.bmp|All files|*.*";

				DialogResult result = dialog.ShowDialog();
				if (result == DialogResult.OK)
				{
					m_fileName = dialog.FileName;
				}

				return result;
			}
		}
	}
}
