/*
 * Code-behind for the report designer menu; the only logic it contains is setting the localized
 * label of each command button from the Translation strings.
 */
using System.Windows;
using System.Windows.Controls;

namespace Calsaria.Mts.App
{
  /// <summary>
  /// Interaktionslogik für UMenuReportDesigner.xaml
  /// </summary>
  public partial class UMenuReportDesigner : UserControl
  {

    /// <summary>
    /// Translate must follow InitializeComponent, because the buttons it labels are created by the
    /// markup.
    /// </summary>
    public UMenuReportDesigner()
    {
      InitializeComponent();

      Translate();
    }

    private void Translate()
    {
      cmdOK.Label = Translation.txt_ok;
      cmdCancel.Label = Translation.txt_cancel;

      cmdSave.Label = Translation.txt_save;
      cmdSaveAs.Label = Translation.txt_save_as;

      cmdZoomPageWidth.Label = Translation.txt_page_width;
      cmdZoomWholePage.Label = Translation.txt_whole_page;

      cmdAddPage.Label = Translation.txt_add_page;
      cmdRemovePage.Label = Translation.txt_remove_page;

      cmdUndoLastAction.Label = Translation.txt_undo;
    }
  }
}
