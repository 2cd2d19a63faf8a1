/*
 * Holds the localized texts for one language in a single shared table. Init builds a new table for
 * the given GameLang and replaces the previous one; any language without its own table falls back
 * to English. Get looks up a text by key, and GM calls Init once it has set Language. Every
 * language table fills the same five keys, so any key that Get receives resolves after Init. The
 * two share texts contain a {0} placeholder, which GM fills with the store link through
 * string.Format.
 */
using System.Collections.Generic;

public class Strings
{
	private static Strings _instance;
	
	private Dictionary<StringValues, string> _dic;
	
	/// <summary>
	/// The constructor is private, so tables are created only by the Create methods.
	/// </summary>
	private Strings()
	{
		_dic = new Dictionary<StringValues, string>();
	}
	
	public static void Init(GameLang l)
	{
		switch (l)
		{
			case GameLang.en:
			{
				CreateEn();
			}
			break;
			
			case GameLang.ru:
			{ 
				CreateRu();
			}
			break;
			
			case GameLang.ja:
			{
				CreateJa();
			}
			break;
			
			case GameLang.ko:
			{
				CreateKo();
			}
			break;

			case GameLang.de:
			{
				CreateDe();
			}
			break;
			
			// Any GameLang without its own table falls back to English.
			default:
			{
				CreateEn();
			}
			break;
		}
	}
	
	/// <summary>
	/// Dictionary.Add throws ArgumentException if the same key is added twice to one table.
	/// </summary>
	private void Add(StringValues k, string v)
	{
		_dic.Add(k, v);
	}
	
	/// <summary>
	/// Returns null before Init has run. It throws KeyNotFoundException for any key that the
	/// current table lacks.
	/// </summary>
	public static string Get(StringValues k)
	{
		if (_instance == null)
		{
			return null;
		}
		
		return _instance._dic[k]; 
	}

	/// <summary>
	/// Each Create method replaces _instance, so calling Init again discards the previous
	/// language's table.
	/// </summary>
	private static void CreateEn()
	{
		_instance = new Strings();
		
		_instance.Add(StringValues.title, "Ninja Sniper");
		
		_instance.Add(StringValues.rate_error, "please install google play");
		
		// The {0} receives the store link in GM's share methods, and \n puts it on its own line.
		_instance.Add(StringValues.share_game_text, "Check it out \n {0}");
		
		_instance.Add(StringValues.share_score_text, "Look at my score :-) \n {0}");
		
		_instance.Add(StringValues.toast_no_internet, "no internet connection");
	}
	
	private static void CreateRu()
	{
		_instance = new Strings();
		
		_instance.Add(StringValues.title, "Ниндзя Снайпер");
		
		_instance.Add(StringValues.rate_error, "google play не найден");
		
		_instance.Add(StringValues.share_game_text, "Смотри, какая игруха \n {0}");
		
		_instance.Add(StringValues.share_score_text, "Смотри сколько у меня очков :-) \n {0}");
		
		_instance.Add(StringValues.toast_no_internet, "нет интернет подключения");
	}
	
	private static void CreateJa()
	{
		_instance = new Strings();
		
		_instance.Add(StringValues.title, "忍者の スナイパー");
		
		_instance.Add(StringValues.rate_error, "Google Play が見つかりません");
		
		_instance.Add(StringValues.share_game_text, "私は、新しいゲームをプレイしています \n {0}");
		
		_instance.Add(StringValues.share_score_text, "私は、新しいレコードを持っています =) \n {0}");
		
		_instance.Add(StringValues.toast_no_internet, "インターネットをオンにしてください。");
	}
	
	private static void CreateKo()
	{
		_instance = new Strings();
		
		_instance.Add(StringValues.title, "닌자 스나이퍼");
		
		_instance.Add(StringValues.rate_error, "Google Play는 발견되지");
		
		_instance.Add(StringValues.share_game_text, "새로운 게임에 봐 \n {0}");
		
		_instance.Add(StringValues.share_score_text, "나의 새로운 결과 :-) \n {0}");
		
		_instance.Add(StringValues.toast_no_internet, "인터넷에 연결되어 있지 않음");
	}
	
	private static void CreateDe()
	{
		_instance = new Strings();
		
		_instance.Add(StringValues.title, "NINJA SNIPER");
		
		_instance.Add(StringValues.rate_error, "Google Play nicht installiert");
		
		_instance.Add(StringValues.share_game_text, "Check this spiel out \n {0}");
		
		_instance.Add(StringValues.share_score_text, "Ich habe ein neues Ergebnis :-) \n {0}");
		
		_instance.Add(StringValues.toast_no_internet, "keine Internetverbindung");
	}
}
