/*
 * Finds and replaces text in the rich text box of the ExRichTextForm passed to the dialog's
 * constructor. Find selects the first match in the editor's plain text and enables Find next,
 * which searches onward from the current selection. Editing the search term disables Find next
 * again, so a new Find must run first. Replace overwrites the current selection and then selects
 * the first match left, so repeated clicks walk through the matches. Replace all rewrites the
 * editor's RTF string, and every handler shows any exception in a message box instead of letting
 * it escape.
 */
namespace Welroren.MDA.Forms
{
	using System;
	using System.ComponentModel;
	using System.Data;
	using System.Windows.Forms;

	public partial class frmReplace : DevExpress.XtraEditors.XtraForm
	{
		/// <summary>
		/// Leaves mMain null, so any button handler then fails on its first use of the editor and
		/// ends in its catch block.
		/// </summary>
		public frmReplace()
		{
			//This call is required by the Windows Form Designer.
			InitializeComponent();
		}
		
		//users use this constructor to pass the main form
		public frmReplace(ExRichTextForm f)
		{
			//This call is required by the Windows Form Designer.
			InitializeComponent();
			// Every handler reads and changes the editor through this reference; the dialog keeps
			// no copy of the text.
			this.mMain = f;
		}
		//main form passed by the above constructor
		private ExRichTextForm mMain;
		
		private void btnFind_Click(System.Object sender, System.EventArgs e)
		{
			try
			{
				System.Int32 mSearchIndex;
				System.StringComparison mComparison = default(System.StringComparison);
				//determine whether to perform match case search
				if (chkMatchCase.Checked)
				{
					// Ordinal compares exact character codes, so with the box checked "Abc" does
					// not match "abc"; unchecked, searching "abc" in "xABC" returns 1.
					mComparison = StringComparison.Ordinal;
				}
				else
				{
					//in this comparison type, casing is ignored
					mComparison = StringComparison.OrdinalIgnoreCase;
				}
				
				//find the first index of the search term in the rich textbox
				mSearchIndex = mMain.rtbDoc.Text.IndexOf(txtSearchTerm.Text, mComparison);
				// IndexOf returns -1 when there is no match; the message then names the term and
				// the selection is left as it was.
				if (mSearchIndex < 0)
				{
					//if search term is not found, show message box and return
					//this is done by checking for the negative value
					//returned by the IndexOf function
					MessageBox.Show("不能找到字符串 : " + txtSearchTerm.Text.ToString(), "无匹配", MessageBoxButtons.OK, MessageBoxIcon.Information);
					return;
				}
				
				//if search term is found, perform the following
				//avoid using txtPlainText.Text.length as the length below
				//it will select the last word in the rich text box
				mMain.rtbDoc.Select(mSearchIndex, txtSearchTerm.Text.Length);
				// The match has been selected from the found index for the search term's length;
				// scrolling brings it into view.
				mMain.rtbDoc.ScrollToCaret();
				// Moves focus to the editor window so the user sees the selection there and can
				// act on it.
				mMain.Focus();
			
				//enable Find next button to allow for continous search
				btnFindNext.Enabled = true;
			}
			catch (Exception ex)
			{
				// Any exception from searching or selecting, including one from a null mMain, ends
				// here as a message box.
				MessageBox.Show(ex.Message.ToString(), "错误");
			}
		}
		
		private void btnFindNext_Click(System.Object sender, System.EventArgs e)
		{
			// The next search start comes from the current selection: with a match selected at
			// index 10, the search resumes at index 11.
			try
			{
				//go to the next position after the selected text
				System.Int32 mSearchIndex = mMain.rtbDoc.SelectionStart + 1;
				//determine whether to perform match case search
				StringComparison mComparison = default(StringComparison);
				if (chkMatchCase.Checked)
				{
					mComparison = StringComparison.Ordinal;
				}
				else
				{
					mComparison = StringComparison.OrdinalIgnoreCase;
				}
				
				//find the first index of the search term in the rich textbox
				mSearchIndex = mMain.rtbDoc.Text.IndexOf(txtSearchTerm.Text, mSearchIndex, mComparison);
				// Both 0 and -1 lead to the not-found message here.
				if (mSearchIndex == 0 || mSearchIndex < 0)
				{
					//if search term is not found, show message box and return
					//1. if the index is equal to zero,
					//this is done by checking for the negative value
					//returned by the IndexOf function
					//2. if the index is less than zero
					MessageBox.Show("不能找到字符串: " + txtSearchTerm.Text.ToString(), "无匹配", MessageBoxButtons.OK, MessageBoxIcon.Information);
					return;
				}
				
				//if search term is found, perform the following
				//avoid using txtplaintext.Text.length as the length below
				//it will select the last word in the rich text box
				mMain.rtbDoc.Select(mSearchIndex, txtSearchTerm.Text.Length);
				mMain.rtbDoc.ScrollToCaret();
				mMain.Focus();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message.ToString(), "错误");
			}
		}
		
		private void btnReplace_Click(System.Object sender, System.EventArgs e)
		{
			// Any selected text is overwritten first, whatever it is. Then the first match from
			// the start of the text is searched and selected, so the next click replaces that
			// match. An empty selection skips the overwrite and only selects.
			try
			{
				//check to determine whether there's a selected text in the richtextbox
				if(mMain.rtbDoc.SelectedText.Length != 0)
					mMain.rtbDoc.SelectedText = txtReplacementText.Text;
				
				//this is just a check to validate if the search term has been found in the richtextbox
				//Find out where the text is located in the richtextbox
				System.Int32 mSearchIndex;
				StringComparison mComparison = default(StringComparison);
				//determine whether to perform match case search
				if (chkMatchCase.Checked)
				{
					mComparison = StringComparison.Ordinal;
				}
				else
				{
					mComparison = StringComparison.OrdinalIgnoreCase;
				}

				//find the first index of the search term in the rich textbox
				mSearchIndex = mMain.rtbDoc.Text.IndexOf(txtSearchTerm.Text, mComparison);
				// An index of -1 shows the not-found message.
				if (mSearchIndex < 0)
				{
					//if search term is not found, show message box and return
					//this is done by checking for the negative value
					//returned by the IndexOf function
					MessageBox.Show("不能找到字符串: " + txtSearchTerm.Text.ToString(), "无匹配", MessageBoxButtons.OK, MessageBoxIcon.Information);
					return;
				}

				//if search term is found, perform the following
				//avoid using txtplaintext.Text.length as the length below
				//it will select the last word in the rich text box
				mMain.rtbDoc.Select(mSearchIndex, txtSearchTerm.Text.Length);
				mMain.rtbDoc.ScrollToCaret();
				mMain.Focus();
				
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message.ToString(), "错误");
			}
		}
		
		private void btnReplaceAll_Click(System.Object sender, System.EventArgs e)
		{
			// Each match in the visible text is selected and overwritten, so the RTF markup and the
			// formatting around it stay. Both terms are trimmed, and the match follows the match-case
			// check box.
			try
			{
				RichTextBoxFinds mFinds = chkMatchCase.Checked ? RichTextBoxFinds.MatchCase : RichTextBoxFinds.None;
				string mTerm = txtSearchTerm.Text.Trim(), mReplacement = txtReplacementText.Text.Trim();
				int mStart = 0;
				while (mStart < mMain.rtbDoc.TextLength && (mStart = mMain.rtbDoc.Find(mTerm, mStart, mFinds)) >= 0)
				{
					mMain.rtbDoc.Select(mStart, mTerm.Length);
					mMain.rtbDoc.SelectedText = mReplacement;
					mStart += mReplacement.Length;
				}
				
				//this is just a check to validate if the search term has been found in the richtextbox
				System.Int32 mSearchIndex;
				StringComparison mComparison = default(StringComparison);
				//determine whether to perform match case search
				if (chkMatchCase.Checked)
				{
					mComparison = StringComparison.Ordinal;
				}
				else
				{
					mComparison = StringComparison.OrdinalIgnoreCase;
				}

				// The first occurrence of the replacement text is then selected and scrolled to,
				// using the match-case setting; replacing "cat" with "dog" selects the first
				// "dog".
				mSearchIndex = mMain.rtbDoc.Text.IndexOf(txtReplacementText.Text, mComparison);
				mMain.rtbDoc.Select(mSearchIndex, txtReplacementText.Text.Length);
				mMain.rtbDoc.ScrollToCaret();
				mMain.Focus();
				
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message.ToString(), "错误");
			}
		}
		
		/// <summary>
		/// Keeps Find next tied to the term now in the box, because only Find turns it back on.
		/// </summary>
		private void txtSearchTerm_TextChanged(System.Object sender, System.EventArgs e)
		{
			//disable find next button in find tab
			btnFindNext.Enabled = false;
		}
		
	}
}
