/// <summary>
/// Shared enums for platform, game state, layout, scene loading and the shop.
/// </summary>
public enum PlatformType
{
	PC,
	Mobile
}

public enum SubPlatformType
{
	/// <summary>
	/// DataLink.GetPlatformModule hands Unknown, PC and Web the web module.
	/// </summary>
	Unknown,
	PC,
	Web,
	Android,
	iOS
}

public enum GameStatus
{
	pre,
	inProgress,
	defeated,
	victory,
	restarting,
	quitting
}

public enum Alignment
{
	left,
	top,
	right,
	bottom,
	topLeft,
	topRight,
	bottomLeft,
	bottomRight,
	centre
}

public enum SceneLoadType
{
	byName,
	byIndex
}

public enum ShopItemStatus
{
	InStock,
	OutOfStock
}

public enum ShopNavigationAction
{
	NextPanel,
	PreviousPanel,
	CloseShop,
	OpenShop
}
