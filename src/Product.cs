public static class Product
{
	/// <summary>
	/// Установка язда игры для редактора Unity
	/// </summary>
	public static GameLang EditorModeLanguage = GameLang.de;
	
	/// <summary>
	/// Включить обучение показа подсказок
	/// </summary>
	public static bool AutoShowTutorial = true;
	
	/// <summary>
	/// Включить режим отладки
	/// </summary>
	public static bool IsDebug;
	
	/// <summary>
	/// Название пакета игры (поиск в плагине)
	/// </summary>
	public static string AppId = "com.pritaria.ninjasniper";
	
	/// <summary>
	/// Название пакета плагина игры (поиск плагина)
	/// </summary>
	public static string PluginId = "com.pritaria.ninjasniper.plugin";
}
