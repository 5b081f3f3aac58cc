public class LipSyncModule
{
}
