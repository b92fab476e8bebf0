/*
 * Defines what a wizard needs from each page: its control, titles, whether it applies and may
 * advance, and hooks for entering and leaving in a given direction.
 */
using System;
using System.Windows.Forms;

namespace WcfRawDataReaderClient
{
	internal interface IWizardPage
	{
		event EventHandler ValuesChanged;

		UserControl PageControl { get; }

		bool CanContinue { get; }

		bool IsRelevant { get; }

		string Title { get; }

		string Subtitle { get; }

		void Activate( WizardDirection direction );

		bool Deactivate( WizardDirection direction );
	}
}
