// The kinds of data that MainDataManager keeps cached between requests; clearCachedData(kind) drops one kind
// so that it is asked of the server again.
public enum CachedDataType
{
	BATTLE,		// the battle being entered (room, stage and units)
}
