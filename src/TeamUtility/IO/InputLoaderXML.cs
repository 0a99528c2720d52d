using System;
using System.Xml;
using UnityEngine;

namespace TeamUtility.IO
{
	/// <summary>
	/// Reads the XML text that InputSaverXML writes. An attribute left out of an
	/// AxisConfiguration element takes its default: KeyCode.None, 0 or false.
	/// Every call parses the text again, so each result is made of new objects.
	/// </summary>
	public class InputLoaderXML : IInputLoader
	{
		private string text;

		public InputLoaderXML(string text)
		{
			this.text = text;
		}

		public SaveLoadParameters Load()
		{
			XmlElement root = Parse();
			SaveLoadParameters parameters = new SaveLoadParameters();
			parameters.playerOneDefault = root.GetAttribute("playerOneDefault");
			foreach(XmlElement element in root.GetElementsByTagName("InputConfiguration"))
			{
				parameters.inputConfigurations.Add(ReadInputConfiguration(element));
			}
			return parameters;
		}

		/// <summary>
		/// The configuration of that name, or null when there is none.
		/// </summary>
		public InputConfiguration LoadSelective(string inputConfigName)
		{
			foreach(XmlElement element in Parse().GetElementsByTagName("InputConfiguration"))
			{
				if(element.GetAttribute("name") == inputConfigName)
				{
					return ReadInputConfiguration(element);
				}
			}
			return null;
		}

		private XmlElement Parse()
		{
			XmlDocument document = new XmlDocument();
			document.LoadXml(text);
			return document.DocumentElement;
		}

		private static InputConfiguration ReadInputConfiguration(XmlElement element)
		{
			InputConfiguration config = new InputConfiguration();
			config.name = element.GetAttribute("name");
			foreach(XmlElement axisElement in element.GetElementsByTagName("AxisConfiguration"))
			{
				AxisConfiguration axis = new AxisConfiguration();
				axis.name = axisElement.GetAttribute("name");
				axis.type = (InputType)Enum.Parse(typeof(InputType), axisElement.GetAttribute("type"));
				axis.positive = ReadKey(axisElement, "positive");
				axis.negative = ReadKey(axisElement, "negative");
				axis.altPositive = ReadKey(axisElement, "altPositive");
				axis.joystick = XmlConvert.ToInt32(Read(axisElement, "joystick", "0"));
				axis.axis = XmlConvert.ToInt32(Read(axisElement, "axis", "0"));
				axis.invert = XmlConvert.ToBoolean(Read(axisElement, "invert", "false"));
				config.axes.Add(axis);
			}
			return config;
		}

		private static KeyCode ReadKey(XmlElement element, string attribute)
		{
			return (KeyCode)Enum.Parse(typeof(KeyCode), Read(element, attribute, "None"));
		}

		private static string Read(XmlElement element, string attribute, string fallback)
		{
			return element.HasAttribute(attribute) ? element.GetAttribute(attribute) : fallback;
		}
	}
}
