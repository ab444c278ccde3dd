/// <summary>
/// Bundle相对路径的委托
/// </summary>
public delegate void AssetPathProcess(string asset_path);

/// <summary>
///  转换asset到TableType类型的委托
/// </summary>
/// <typeparam name="TableType">表格类型</typeparam>
/// <typeparam name="AssetType">原始资源类型</typeparam>
/// <param name="asset_path">资源路径</param>
/// <param name="asset">资源</param>
public delegate TableType AssetToTableElement<TableType, AssetType>(string asset_path, AssetType asset);

/// <summary>
///  Enum的符号转换委托
/// </summary>
public delegate string EnumSymbolModifier(string symbol);
