/*
 * Shows a list of IWizardPage controls one at a time in a single panel and moves between them with
 * Back and Next. AddPage registers a page and makes only the first one visible. Navigate asks the
 * current page whether it may leave, steps in the chosen direction past pages that are not
 * relevant, activates the new page and then refreshes the header and buttons. On the last page
 * Next reads Import, and pressing it runs OnFinish and closes the form with OK. Load reads
 * CurrentPage, so at least one page must be added before the form is shown.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace WcfRawDataReaderClient
{
	internal partial class ImportWizard : Form
	{
		private readonly List<IWizardPage> _pages = new List<IWizardPage>();
		/// <summary>
		/// Stays -1 until the first page is added, and CurrentPage throws while it is -1.
		/// </summary>
		private int _currentPageIndex = -1;

		public ImportWizard()
		{
			InitializeComponent();
		}

		public void AddPage( IWizardPage wizardPage )
		{
			_pages.Add( wizardPage );
			// Lets a page enable or disable Next whenever its inputs change.
			wizardPage.ValuesChanged += WizardPageValuesChanged;

			UserControl pageControl = wizardPage.PageControl;
			pagePanel.Controls.Add( pageControl );
			pageControl.Dock = DockStyle.Fill;

			// Only the first page added becomes current and visible; later pages stay hidden until
			// navigation reaches them.
			if( _pages.Count == 1 )
			{
				pageControl.Visible = true;
				_currentPageIndex = 0;
			}
			else
			{
				pageControl.Visible = false;
			}
		}

		private void WizardPageValuesChanged( object sender, EventArgs e )
		{
			nextButton.Enabled = CurrentPage.CanContinue;
		}

		private void ImportWizard_Load( object sender, EventArgs e )
		{
			UpdateInterfaceForCurrentPage();
		}

		private void nextButton_Click( object sender, EventArgs e )
		{
			// On the last page Next works as Import and finishes the wizard instead of moving on.
			if( _currentPageIndex == _pages.Count - 1 )
			{
				Finish();
			}
			else
			{
				Navigate( WizardDirection.Next );
			}
		}

		private void Finish()
		{
			OnFinish();
			DialogResult = DialogResult.OK;
			Close();
		}

		protected virtual void OnFinish()
		{
		}

		private void backButton_Click( object sender, EventArgs e )
		{
			if( _currentPageIndex > 0 )
			{
				Navigate( WizardDirection.Back );
			}
		}

		private void Navigate( WizardDirection direction )
		{
			// A page can refuse to be left by returning false, and then nothing changes.
			if( !CurrentPage.Deactivate( direction ) )
			{
				return;
			}

			CurrentPage.PageControl.Visible = false;
			// Keeps stepping while the landed page is not relevant. For example, from index 0 with
			// page 1 not relevant, Next goes to 1 and then on to 2.
			do
			{
				_currentPageIndex = direction.Navigate( _currentPageIndex );
			} while( !CurrentPage.IsRelevant );

			CurrentPage.PageControl.Visible = true;
			CurrentPage.Activate( direction );
			UpdateInterfaceForCurrentPage();
		}

		private IWizardPage CurrentPage
		{
			get { return _pages[_currentPageIndex]; }
		}

		private void UpdateInterfaceForCurrentPage()
		{
			pageTitleLabel.Text = CurrentPage.Title;
			pageSubtitleLabel.Text = CurrentPage.Subtitle;
			backButton.Enabled = _currentPageIndex > 0;
			nextButton.Text = _currentPageIndex == _pages.Count - 1 ? "&Import" : "&Next >";
			nextButton.Enabled = CurrentPage.CanContinue;
		}
	}

	/// <summary>
	/// Has only two instances: Next adds 1 to a page index and Back subtracts 1.
	/// </summary>
	internal class WizardDirection
	{
		readonly int _pageIndexModifier;

		private WizardDirection( int pageIndexModifier )
		{
			_pageIndexModifier = pageIndexModifier;
		}

		public int Navigate( int currentPageIndex )
		{
			return currentPageIndex + _pageIndexModifier;
		}

		private static readonly WizardDirection _next = new WizardDirection( 1 );
		private static readonly WizardDirection _back = new WizardDirection( -1 );

		public static WizardDirection Next { get { return _next; } }

		public static WizardDirection Back { get { return _back; } }
	}
}
