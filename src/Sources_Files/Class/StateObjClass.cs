namespace Evaluation_Tool.Sources_Files.Class
{
    /// <summary>
    /// State handed to the port-check timer (FormMain_Load): the timer keeps a reference to it,
    /// and it keeps the timer, so the GC does not reclaim the timer while the form lives.
    /// </summary>
    class StateObjClass
    {
        public bool TimerCanceled;
        public int SomeValue;
        public System.Threading.Timer TimerReference;
    }
}
