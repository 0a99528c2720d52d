using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace TeamUtility.IO
{
	/// <summary>
	/// Reads the named axes of the live configurations. Placed in the input editor scene and kept
	/// across scene loads; the last one to wake is the live one, and a destroyed one stops being it.
	/// All axes of both players sit in the PlayerID.One configuration, told apart by "_1"/"_2".
	/// </summary>
	public class InputManager : MonoBehaviour
	{
		/// <summary>
		/// PlayerPrefs key of the saved configurations.
		/// </summary>
		private const string SAVE_KEY = "InputManagerConfig";

		private static InputManager instance;

		private List<InputConfiguration> inputConfigurations;
		private InputConfiguration playerOneConfiguration;

		private void Awake()
		{
			instance = this;
			DontDestroyOnLoad(gameObject);
			SetParameters(new InputLoaderXML(DefaultConfigText()).Load());
		}

		private void OnDestroy()
		{
			if(instance == this)
			{
				instance = null;
			}
		}

		/// <summary>
		/// A Button reads 1 while its positive or altPositive key is held; any other axis reads +1
		/// or -1 for its positive or negative key, else its joystick axis. Unknown names read 0.
		/// </summary>
		public static float GetAxis(string name, PlayerID playerID)
		{
			InputConfiguration config = GetInputConfiguration(playerID);
			if(config == null)
			{
				return 0;
			}
			foreach(AxisConfiguration axis in config.axes)
			{
				if(axis.name == name)
				{
					return ReadAxis(axis);
				}
			}
			return 0;
		}

		/// <summary>
		/// The live configuration object of that player; only PlayerID.One has one.
		/// </summary>
		public static InputConfiguration GetInputConfiguration(PlayerID playerID)
		{
			if(playerID != PlayerID.One)
			{
				return null;
			}
			return instance.playerOneConfiguration;
		}

		/// <summary>
		/// Writes every configuration into PlayerPrefs.
		/// </summary>
		public static void Save()
		{
			SaveLoadParameters parameters = new SaveLoadParameters();
			parameters.inputConfigurations = instance.inputConfigurations;
			parameters.playerOneDefault = instance.playerOneConfiguration.name;

			StringWriter text = new StringWriter();
			new InputSaverXML(text).Save(parameters);
			PlayerPrefs.SetString(SAVE_KEY, text.ToString());
		}

		/// <summary>
		/// Puts in new configuration objects, read from the saved ones or, with none saved, from
		/// the default configuration file. The replaced objects are left as they were.
		/// </summary>
		public static void Load()
		{
			string text = PlayerPrefs.HasKey(SAVE_KEY) ? PlayerPrefs.GetString(SAVE_KEY) : DefaultConfigText();
			instance.SetParameters(new InputLoaderXML(text).Load());
		}

		private void SetParameters(SaveLoadParameters parameters)
		{
			inputConfigurations = parameters.inputConfigurations;
			playerOneConfiguration = null;
			foreach(InputConfiguration config in inputConfigurations)
			{
				if(config.name == parameters.playerOneDefault)
				{
					playerOneConfiguration = config;
				}
			}
		}

		private static string DefaultConfigText()
		{
			TextAsset asset = (TextAsset)Resources.Load(ResourcePaths.INPUT_MANAGER_DEFAULT_CONFIG, typeof(TextAsset));
			return asset.text;
		}

		private static float ReadAxis(AxisConfiguration axis)
		{
			float value;
			if(axis.type == InputType.Button)
			{
				value = (Input.GetKey(axis.positive) || Input.GetKey(axis.altPositive)) ? 1 : 0;
			}
			else if(Input.GetKey(axis.positive))
			{
				value = 1;
			}
			else if(Input.GetKey(axis.negative))
			{
				value = -1;
			}
			else
			{
				value = Input.GetAxis("joy_" + axis.joystick + "_axis_" + axis.axis);
			}
			return axis.invert ? -value : value;
		}
	}
}
