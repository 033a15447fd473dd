/// <summary>
/// Item types whose world images come from sprite collections (see cCatalog.isIsoItem); the values
/// are the catalog's item type codes, using codes kServer leaves unassigned for the special kinds.
/// </summary>
public enum ItemTypeId
{
	BUILDING = kServer.TYPE_REAL_ESTATE,
	UNIT = kServer.TYPE_THUG_UNIT,
	BIG_STORAGE_CASTLE = 4,
	BULLDOZER = 8,
	TOWN_HALL = 9,
	OBSTACLE = 10
}
