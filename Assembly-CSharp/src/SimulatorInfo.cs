public class SimulatorInfo
{
    /// <summary>
    /// The cached instance is loaded once on first call and reused afterwards, so a change to the
    /// stored row is not seen until the process restarts. SplashTab drops it when it points the
    /// scene at another database.
    /// </summary>
    internal static SimulatorInfo _cSimulator = null;
    public SimulatorInfo()
    {
    }

    [SimpleSQL.IgnoreAttribute]
    public static bool ShouldShowTabMenuInEditor = false;

    [SimpleSQL.IgnoreAttribute]
    public static bool isDemoVersion = true;

    [SimpleSQL.PrimaryKeyAttribute]
    public int id { get; set; }

    public string version { get; set; }
    public string ethernetInterfaces { get; set; }
    public string ethernetInterfacesSwitch { get; set; }
    public string gigabitEthernetInterfaces { get; set; }
    public string gigabitEthernetInterfacesSwitch { get; set; }
    public string gigabitEthernetInterfacesRouter { get; set; }
    public string serialInterfaces { get; set; }
    public string operatingSystem { get; set; }
    public string appName { get; set; }

    public static SimulatorInfo CurrentSimulator()
    {
        if (_cSimulator == null)
        {
            _cSimulator = SQLManager.sharedSQLManager().getSimulatorInfo();
        }
        return _cSimulator;
    }

    public bool isNXOS
    {
        // Both checks read the cached current simulator, not this instance, so they answer the
        // same for every SimulatorInfo object.
        get { return CurrentSimulator().operatingSystem == "NXOS"; }
    }
    public bool isIOS
    {
        get { return CurrentSimulator().operatingSystem == "IOS"; }
    }
}
