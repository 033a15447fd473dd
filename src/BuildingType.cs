/// <summary>
/// Market item kinds the VIP market tells apart; the values are the catalog's item type codes.
/// </summary>
public enum BuildingType
{
	BUILDINGS_ORNAMENT = kServer.TYPE_DECOR,
	BUILDINGS_DEFENSE = kServer.TYPE_DEFENSE,
	BUILDINGS_WALLS = kServer.TYPE_GROUNDS,
	HERO = kServer.TYPE_HERO
}
