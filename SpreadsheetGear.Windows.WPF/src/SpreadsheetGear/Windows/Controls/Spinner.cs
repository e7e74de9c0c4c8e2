/*
 * Implements a RangeBase spinner whose two template RepeatButtons step Value by SmallChange, with
 * a visual state that tracks IsEnabled. The buttons are fetched in OnApplyTemplate, and their
 * property setters keep one Click subscription on each current button.
 */
using System;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Resources;
using System.Windows.Threading;

namespace SpreadsheetGear.Windows.Controls
{
	#pragma warning disable 1591 // Missing XML comment
	[TemplateVisualState(Name="Normal", GroupName="CommonStates")]
	[TemplateVisualState(Name="Disabled", GroupName="CommonStates")]
	[TemplatePart(Name="IncreaseButton", Type=typeof(RepeatButton))]
	[TemplatePart(Name="DecreaseButton", Type=typeof(RepeatButton))]
	public class Spinner : RangeBase
	{
		private RepeatButton _increaseButton;
		private RepeatButton _decreaseButton;

		public Spinner()
		{
			this.DefaultStyleKey = typeof(Spinner);
			// Enabling or disabling the control switches its visual state through ChangeStates,
			// with transitions.
			IsEnabledChanged += EnabledChanged;
		}

		/// <summary>
		/// Builds the visual tree for the spinner when a new template is applied.
		/// </summary>
		public override void OnApplyTemplate()
		{
			IncreaseButtonElement = GetTemplateChild("IncreaseButton") as RepeatButton;
			DecreaseButtonElement = GetTemplateChild("DecreaseButton") as RepeatButton;
			base.OnApplyTemplate();
		}

		private bool HasDecreaseButton { get { return DecreaseButtonElement != null; } }
		private bool HasIncreaseButton { get { return IncreaseButtonElement != null; } }

		private RepeatButton DecreaseButtonElement
		{
			get { return this._decreaseButton; }
			set
			{
				// The old button is unhooked before the swap, so a re-applied template leaves no
				// handler on a discarded button.
				if (this._decreaseButton != value)
				{
					if (HasDecreaseButton)
						this._decreaseButton.Click -= Click;
					this._decreaseButton = value;
					if (HasDecreaseButton)
						this._decreaseButton.Click += Click;
				}
			}
		}

		private RepeatButton IncreaseButtonElement
		{
			get { return this._increaseButton; }
			set
			{
				if (this._increaseButton != value)
				{
					if (HasIncreaseButton)
						this._increaseButton.Click -= Click;
					this._increaseButton = value;
					if (HasIncreaseButton)
						this._increaseButton.Click += Click;
				}
			}
		}

		private void ChangeStates(bool useTransitions)
		{
			if (IsEnabled)
				꼲.gb(this, useTransitions, "Normal");
			else
				꼲.gb(this, useTransitions, "Disabled", "Normal");
		}

		private void Click(object sender, RoutedEventArgs e)
		{
			double newValue;
			// Only the increase button adds; a click from any other source subtracts. With a Value
			// of 5 and a SmallChange of 1, the increase button yields 6.
			if (e.OriginalSource == IncreaseButtonElement)
				newValue = Value + SmallChange;
			else
				newValue = Value - SmallChange;
			// The stepped value passes through 蛫.__nd4fe012e34da90638e4e5613, together with
			// Minimum and Maximum, before it is used.
			newValue = 蛫.__nd4fe012e34da90638e4e5613(Minimum, newValue, Maximum);

			// Value is written only when the result differs from it.
			if (Value != newValue)
				Value = newValue;
		}

		private void EnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			ChangeStates(true);
		}
	}
	#pragma warning restore 1591
}
