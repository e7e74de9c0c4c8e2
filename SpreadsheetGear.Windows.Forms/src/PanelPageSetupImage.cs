/*
 * Edits one picture in the page-setup dialog: its displayed size and its crop on each side, with
 * Print, Print Preview and Reset buttons. SetTarget stores the printable and graphic, then calls
 * the base RefreshView. LoadValues converts the graphic's values into display units for the
 * numeric boxes. StoreValue writes one edited box back and then calls SetTarget again, so every
 * edit is followed by a fresh refresh. The crop boxes show crops multiplied by scale factors from
 * the image size, and those factors are kept in fields so StoreValue can divide them back out.
 */
using UIHelper = SpreadsheetGear.Drawing.UIHelper;
using SpreadsheetGear.Windows.Forms;
using System;
using System.Windows.Forms;

internal partial class PanelPageSetupImage : PanelBase
{
	/// <summary>
	/// Both are set only through SetTarget; LoadValues and StoreValue dereference graphic without a
	/// null check, so SetTarget must run before either of them.
	/// </summary>
	private SpreadsheetGear.IPrintable printable;
	private SpreadsheetGear.Printing.IGraphic graphic;
	private NumericValidator widthValidator;
	private NumericValidator heightValidator;
	private NumericValidator cropTopValidator;
	private NumericValidator cropBottomValidator;
	private NumericValidator cropLeftValidator;
	private NumericValidator cropRightValidator;

	public PanelPageSetupImage() 
		: this(null)
		{}

	/// <summary>
	/// Scale factors that LoadValues multiplied the crops by, kept for StoreValue to divide by;
	/// they start at 1, so a store before the first load divides by 1 and leaves the value as
	/// entered.
	/// </summary>
	private double cropBottomScale = 1;
	private double cropScale = 1;
	private double cropSideScale = 1;

	internal PanelPageSetupImage(PageSetupForm owner) : base(owner)
	{
		// InitializeComponent must run first, because AdjustLayout and the range bindings both use
		// the controls it creates.
		this.InitializeComponent();
		this.AdjustLayout();
		// The width and height boxes are bound with NumberKind.Positive, and the four crop boxes
		// with NumberKind.Any.
		widthValidator = this.CreateRangeBinding(this.numericUpDownWidth, NumberKind.Positive, 0, 0);
		heightValidator = this.CreateRangeBinding(this.numericUpDownHeight, NumberKind.Positive, 0, 0);
		cropTopValidator = this.CreateRangeBinding(this.numericUpDownCropTop, NumberKind.Any, 0, 0);
		cropBottomValidator = this.CreateRangeBinding(this.numericUpDownCropBottom, NumberKind.Any, 0, 0);
		cropLeftValidator = this.CreateRangeBinding(this.numericUpDownCropLeft, NumberKind.Any, 0, 0);
		cropRightValidator = this.CreateRangeBinding(this.numericUpDownCropRight, NumberKind.Any, 0, 0);
	}

	internal void SetTarget(SpreadsheetGear.IPrintable printable, SpreadsheetGear.Printing.IGraphic graphic)
	{
		this.printable = printable;
		this.graphic = graphic;
		base.RefreshView();
	}

	// getting value from store to display in our UI
	internal override void LoadValues()
	{
		this.widthValidator.SetValue(UIHelper.ToDisplayUnits(this.GetDocumentOptions(), this.graphic.Width));
		this.heightValidator.SetValue(UIHelper.ToDisplayUnits(this.GetDocumentOptions(), this.graphic.Height));

		// w scales the top and bottom crops, and h scales the left and right crops.
		ShapeImageSize self = ((IShapeImage)this.graphic).GetImageSize();
		double scaleWidth = self.GetVerticalScale();
		double scaleHeight = self.GetHorizontalScale();
		double w = self.ScaleVertical(scaleWidth);
		double h = self.ScaleHorizontal(scaleHeight);
		this.cropScale = w;
		this.cropBottomScale = w;
		this.cropSideScale = h;
		// The step is a tenth of the scale but never below 0.1; for example, w = 3 gives 0.3,
		// while w = 0.5 gives 0.05, so 0.1 is used.
		decimal incrementX = (decimal)(0.1 * w > 0.1 ? 0.1 * w : 0.1);
		this.numericUpDownCropTop.Increment = incrementX;
		this.numericUpDownCropBottom.Increment = incrementX;
		decimal incrementY = (decimal)(0.1 * h > 0.1 ? 0.1 * h : 0.1);
		this.numericUpDownCropLeft.Increment = incrementY;
		this.numericUpDownCropRight.Increment = incrementY;

		this.cropTopValidator.SetValue(UIHelper.ToDisplayUnits(this.GetDocumentOptions(), this.graphic.CropTop * w));
		this.cropBottomValidator.SetValue(UIHelper.ToDisplayUnits(this.GetDocumentOptions(), this.graphic.CropBottom * w));
		this.cropLeftValidator.SetValue(UIHelper.ToDisplayUnits(this.GetDocumentOptions(), this.graphic.CropLeft * h));
		this.cropRightValidator.SetValue(UIHelper.ToDisplayUnits(this.GetDocumentOptions(), this.graphic.CropRight * h));
		// Each crop validator is validated straight after it is loaded.
		this.cropTopValidator.Validate();
		this.cropBottomValidator.Validate();
		this.cropLeftValidator.Validate();
		this.cropRightValidator.Validate();

	}

	// data entry from the user / set value back to the main store,
	// to do this we take the specified input Control as a param
	internal override void StoreValue(object sender)
	{
		// Exactly one branch runs, chosen by which control raised the edit; a sender matching none
		// of them writes nothing, but the target is still refreshed.
		if(sender == this.numericUpDownWidth)
		{
			this.graphic.Width = UIHelper.FromDisplayUnits(this.widthValidator.GetValue());
		}
		else if(sender == this.numericUpDownHeight)
		{
			this.graphic.Height = UIHelper.FromDisplayUnits(this.heightValidator.GetValue());
		}
		else if(sender == this.numericUpDownCropTop)
		{
			// The entered crop is divided by the scaled extent that LoadValues multiplied it by
			// before it is stored.
			this.graphic.CropTop = UIHelper.FromDisplayUnits(this.cropTopValidator.GetValue() / this.cropScale);
		}
		else if(sender == this.numericUpDownCropBottom)
		{
			// For example, 1.5 entered with cropBottomScale 3 passes 0.5 to FromDisplayUnits.
			this.graphic.CropBottom = UIHelper.FromDisplayUnits(this.cropBottomValidator.GetValue() / this.cropBottomScale);
		}
		else if(sender == this.numericUpDownCropLeft)
		{
			this.graphic.CropLeft = UIHelper.FromDisplayUnits(this.cropLeftValidator.GetValue() / this.cropSideScale);
		}
		else if(sender == this.numericUpDownCropRight)
		{
			this.graphic.CropRight = UIHelper.FromDisplayUnits(this.cropRightValidator.GetValue() / this.cropSideScale);
		}
		else if(sender == this.buttonReset)
		{
			((IShapeImage)this.graphic).ResetImage();
		}
		// Calling SetTarget again with the same objects reruns RefreshView, so the boxes show the
		// value as the graphic now holds it.
		this.SetTarget(this.printable, this.graphic);
	}

	internal override bool IsAvailable(object sender)
	{
		// The panel reports itself available for any sender.
		return true;
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal override string GetStatusText()
	{
		return "Select picture options, or right click for available actions";
	}

	private void OnPrintPreviewClick(object sender, System.EventArgs e)
	{
		// Preview and Print both go to PrintItem with the same printable and pass opposite flags.
		this.PrintItem(this.printable, true, false);
	}

	private void OnPrintClick(object sender, System.EventArgs e)
	{
		this.PrintItem(this.printable, false, true);
	}

	private void OnResetClick(object sender, System.EventArgs e)
	{
		// Passes the reset button as the sender, which matches the reset branch in StoreValue.
		this.RefreshValue(sender);
	}

	protected override void AdjustLayout()
	{
		base.AdjustLayout();
		// All six numeric boxes get the same 3-pixel margin, applied after the base layout.
		Padding margin = new Padding(3);
		this.SetMargin(this.numericUpDownWidth, margin);
		this.SetMargin(this.numericUpDownHeight, margin);
		this.SetMargin(this.numericUpDownCropTop, margin);
		this.SetMargin(this.numericUpDownCropBottom, margin);
		this.SetMargin(this.numericUpDownCropLeft, margin);
		this.SetMargin(this.numericUpDownCropRight, margin);
	}

}
