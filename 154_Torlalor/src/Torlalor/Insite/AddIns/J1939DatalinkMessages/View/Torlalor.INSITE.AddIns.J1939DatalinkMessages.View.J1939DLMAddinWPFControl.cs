/*
 * A WPF user control that shows context-sensitive help when F1 is pressed and maps Ctrl+C to the
 * standard Copy command. The constructor wires both up, and help appears only when a help provider
 * is set.
 */
using Torlalor.INSITE.CNL.AddInFramework;
using Torlalor.INSITE.CNL.Help;
using System;
using System.Runtime.CompilerServices;
using System.Windows.Controls;
using System.Windows.Input;

namespace Torlalor.INSITE.AddIns.J1939DatalinkMessages.View;

public partial class J1939DLMAddinWPFControl : UserControl, IHelpInformation
{
	private AddInBase _addInBase;

	private object _dataSource;

	private object _dataContext;

	private IContextSensitiveHelpProvider _helpProvider;

	Guid IHelpInformation.GUID
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return Guid.Empty;
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public J1939DLMAddinWPFControl()
	{
		InitializeComponent();
		base.KeyDown += OnHelpKeyDown;
		InputBindings.Add(new KeyBinding(ApplicationCommands.Copy, Key.C, ModifierKeys.Control));
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void InitHelpProvider(AddInBase addinBase)
	{
		_addInBase = addinBase;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	protected void DisplayHelp()
	{
		// With no provider set, F1 is still marked handled but shows nothing.
		if (_helpProvider != null)
		{
			_helpProvider.DisplayHelp();
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void OnHelpKeyDown(object e, KeyEventArgs o)
	{
		if (o.Key == Key.F1)
		{
			DisplayHelp();
			// Marking the event handled stops F1 from bubbling to parent elements, so their
			// handlers don't act on it too.
			o.Handled = true;
		}
	}
}
