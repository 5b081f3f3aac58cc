// Base of the lip sync sources (PhonemeSyncModule); nothing calls through it.
public class LipSyncModule
{
}
