// Stand-in for the I2 Localization core (I2.Loc): terms from Assets/Resources/I2Languages.txt, current language, parameters.
// Term file: first line `Key;English;German` (the languages), then `term;text;text` lines; blank and `#` lines are skipped.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

namespace I2.Loc
{
	public interface ILocalizationParamsManager
	{
		string GetParameterValue( string Param );
	}

	// One term file: its languages and terms (term -> text per language).
	public class LanguageSource
	{
		public readonly List<string> Languages = new List<string>();
		public readonly Dictionary<string, string[]> Terms = new Dictionary<string, string[]>();
		internal string path;
	}

	public static class LocalizationManager
	{
		public static readonly List<LanguageSource> Sources = new List<LanguageSource>();
		public static List<ILocalizationParamsManager> ParamManagers = new List<ILocalizationParamsManager>();
		public static event Action OnLocalizeEvent;
		public static bool IsRight2Left { get { return false; } }
		private static bool changeCulture;

		// Kept in PlayerPrefs ("I2 Language") as I2 does; defaults to the first language.
		public static string CurrentLanguage
		{
			get
			{
				List<string> all = GetAllLanguages();
				string saved = PlayerPrefs.GetString( "I2 Language", "" );
				return all.Contains( saved ) ? saved : all.Count > 0 ? all[0] : null;
			}
			set
			{
				// An unknown language is ignored.
				if ( !HasLanguage( value ) )
					return;
				PlayerPrefs.SetString( "I2 Language", value );
				if ( changeCulture )
					foreach ( CultureInfo c in CultureInfo.GetCultures( CultureTypes.NeutralCultures ) )
						if ( c.EnglishName == value )
							CultureInfo.CurrentUICulture = c;
				LocalizeAll( true );
			}
		}

		// (Re)reads the term file when none is loaded or Application.dataPath has moved.
		public static void UpdateSources()
		{
			string path = Path.Combine( Application.dataPath, "Resources", "I2Languages.txt" );
			if ( Sources.Count > 0 && Sources[0].path == path )
				return;
			Sources.Clear();
			if ( !File.Exists( path ) )
				return;
			LanguageSource source = new LanguageSource { path = path };
			foreach ( string line in File.ReadAllLines( path ) )
			{
				if ( line.Trim().Length == 0 || line.StartsWith( "#" ) )
					continue;
				string[] cells = line.Split( ';' );
				if ( source.Languages.Count == 0 )
					source.Languages.AddRange( cells[1..] );
				else
					source.Terms[cells[0]] = cells[1..];
			}
			Sources.Add( source );
		}

		public static List<string> GetAllLanguages( bool SkipDisabled = true )
		{
			UpdateSources();
			List<string> all = new List<string>();
			foreach ( LanguageSource s in Sources )
				foreach ( string l in s.Languages )
					if ( !all.Contains( l ) )
						all.Add( l );
			return all;
		}

		public static bool HasLanguage( string Language )
		{
			return Language != null && GetAllLanguages().Contains( Language );
		}

		// The term's text in CurrentLanguage with {[NAME]} parameters applied; null for an unknown term.
		public static string GetTermTranslation( string Term, bool FixForRTL = true, int maxLineLengthForRTL = 0, bool ignoreRTLnumbers = true )
		{
			string language = CurrentLanguage;
			foreach ( LanguageSource s in Sources )
			{
				string[] texts;
				int index = s.Languages.IndexOf( language );
				if ( Term != null && index >= 0 && s.Terms.TryGetValue( Term, out texts ) && index < texts.Length )
				{
					string text = texts[index];
					ApplyLocalizationParams( ref text );
					return text;
				}
			}
			return null;
		}

		// Replaces each {[NAME]} with the first value a parameter manager gives for NAME.
		public static void ApplyLocalizationParams( ref string translation )
		{
			if ( string.IsNullOrEmpty( translation ) )
				return;
			translation = Regex.Replace( translation, @"\{\[(.*?)\]\}", m =>
			{
				foreach ( ILocalizationParamsManager manager in ParamManagers )
				{
					UnityEngine.Object uo = manager as UnityEngine.Object;
					if ( uo is object && uo == null )
						continue;
					string value = manager.GetParameterValue( m.Groups[1].Value );
					if ( value != null )
						return value;
				}
				return m.Value;
			} );
		}

		// Raises OnLocalizeEvent and re-localizes every active Localize component.
		public static void LocalizeAll( bool Force = false )
		{
			if ( OnLocalizeEvent != null )
				OnLocalizeEvent();
			foreach ( Localize l in UnityEngine.Object.FindObjectsOfType<Localize>() )
				l.OnLocalize( Force );
		}

		public static void EnableChangingCultureInfo( bool bEnable )
		{
			changeCulture = bEnable;
		}
	}

	// Sets the Text on its object to the translation of Term.
	public class Localize : MonoBehaviour
	{
		public string Term;

		private void Start()
		{
			OnLocalize();
		}

		public void OnLocalize( bool Force = false )
		{
			Text text = GetComponent<Text>();
			string translation = LocalizationManager.GetTermTranslation( Term );
			if ( text != null && translation != null )
				text.text = translation;
		}
	}
}
