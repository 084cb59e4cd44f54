namespace JTXPostInstallation
{
  /// <summary>
  /// The keyword page of an upgrade: the same keyword box, with a note that the repository will be
  /// upgraded.
  /// </summary>
  public partial class UpgradeDBControl : ConfigurationKeywordControl
  {
    public UpgradeDBControl()
    {
      InitializeComponent();
    }
  }
}
