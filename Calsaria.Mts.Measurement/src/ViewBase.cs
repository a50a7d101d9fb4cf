/*
 * Base class for wizard pages. A host passes Next, Back and Cancel callbacks and a button-enabling
 * callback through setWizard. The page's Next, Back and Cancel methods then invoke whichever
 * callback was set, and do nothing when it is null. A button counts as available only when its
 * callback was given. View calls Init after setWizard, and subclasses override it to set
 * themselves up.
 */
using System.Windows;
using System.Windows.Controls;
using Calsaria.Mts.Controls;




namespace Calsaria.Mts.Measurement
{
  public class ViewBase : Canvas
  {
    private onNextClick _onNext;
    private onBackClick _onBack;
    private onCancelClick _onCancel;
    private enabledButtons _enabledButtons;

    public delegate void onNextClick();
    public delegate void onBackClick();
    public delegate void onCancelClick();
    public delegate void enabledButtons(bool next, bool back, bool cancel);

    public virtual void Init()
    {

    }

    public void setWizard(onNextClick onNext, onBackClick onBack, onCancelClick onCancel, enabledButtons enabledButtons)
    {
      this._onNext = onNext;
      this._onBack = onBack;
      this._onCancel = onCancel;
      this._enabledButtons = enabledButtons;

      // Enables exactly the buttons whose callbacks are non-null; for example, passing null for
      // onBack disables Back at once.
      if (this._enabledButtons != null)
        this._enabledButtons(this.NextVailable, this.BackVailable, this.CancelVailable);
    }

    /// <summary>
    /// Lets a page change button states later; this does nothing until setWizard has supplied the
    /// handler.
    /// </summary>
    public void SetButtonsEnable(bool next, bool back, bool cancel)
    {
      if (this._enabledButtons != null)
        this._enabledButtons(next, back, cancel);
    }

    //Property 
    public bool NextVailable { get { return _onNext != null; } }
    public bool BackVailable { get { return _onBack != null; } }
    public bool CancelVailable { get { return _onCancel != null; } }

    public virtual void Next()
    {
      if (this._onNext != null)
        this._onNext();
    }
    public virtual void Back()
    {
      if (this._onBack != null)
        this._onBack();
    }
    public virtual void Cancel()
    {
      if (this._onCancel != null)
        this._onCancel();
    }
  }
}
