using Torlalor.INSITE.CNL.Errors;

namespace Torlalor.INSITE.AFTSCRSystemHealthMonitor
{
  /// <summary>
  /// Joins the page and the model: it handles the page's events (each member below is the
  /// handler of the view event of the same name) and shows the model's values and errors.
  /// </summary>
  public interface IFeaturePresenter
  {
    /// <summary>
    /// Keeps the error display the page's errors go to; the kernel is the page's.
    /// </summary>
    void Init(string regKeyPath, object errorDisplayValue, object kernel);

    /// <summary>
    /// Must come before LoadUIPage, which reads the model.
    /// </summary>
    void SetModel(IFeatureModel featureModel);

    /// <summary>
    /// Fills the page from the model and starts monitoring.
    /// </summary>
    void LoadUIPage();

    /// <summary>
    /// Resets the monitor on the ECM.
    /// </summary>
    void StartFeature();

    /// <summary>
    /// Stops monitoring.
    /// </summary>
    void StopFeature();

    /// <summary>
    /// Empties the monitor grid.
    /// </summary>
    void ResetParameters();

    void Unload();
  }
}
