/*
 * Writes the input configurations as XML text into the TextWriter it is given. InputManager.Save
 * passes in a StringWriter and stores the resulting text in PlayerPrefs, and InputLoaderXML parses
 * that text back into configurations.
 */
using System.IO;
using System.Xml;

namespace TeamUtility.IO
{
	/// <summary>
	/// Writes SaveLoadParameters as XML text, in the form InputLoaderXML reads:
	/// &lt;Input playerOneDefault="..."&gt; holding &lt;InputConfiguration name="..."&gt; elements,
	/// each holding one &lt;AxisConfiguration .../&gt; element per axis with its fields as attributes.
	/// </summary>
	public class InputSaverXML : IInputSaver
	{
		private TextWriter output;

		public InputSaverXML(TextWriter output)
		{
			this.output = output;
		}

		public void Save(SaveLoadParameters parameters)
		{
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Indent = true;
			settings.IndentChars = "\t";
			// Without this, an XmlWriter over a StringWriter would start the text with an XML
			// declaration naming UTF-16.
			settings.OmitXmlDeclaration = true;
			// Disposing the writer flushes everything into output. CloseOutput keeps its default
			// of false, so output stays open, and InputManager.Save can still read its text
			// afterwards.
			using(XmlWriter writer = XmlWriter.Create(output, settings))
			{
				writer.WriteStartElement("Input");
				writer.WriteAttributeString("playerOneDefault", parameters.playerOneDefault);
				foreach(InputConfiguration config in parameters.inputConfigurations)
				{
					writer.WriteStartElement("InputConfiguration");
					writer.WriteAttributeString("name", config.name);
					foreach(AxisConfiguration axis in config.axes)
					{
						writer.WriteStartElement("AxisConfiguration");
						writer.WriteAttributeString("name", axis.name);
						// Enum values are written by name, which Enum.Parse in InputLoaderXML
						// reads back. An unset key is written as "None", the same value the loader
						// uses when the attribute is absent.
						writer.WriteAttributeString("type", axis.type.ToString());
						writer.WriteAttributeString("positive", axis.positive.ToString());
						writer.WriteAttributeString("negative", axis.negative.ToString());
						writer.WriteAttributeString("altPositive", axis.altPositive.ToString());
						// XmlConvert writes culture-independent text, such as "true" or "false"
						// for invert. This matches the XmlConvert.ToInt32 and ToBoolean calls that
						// read these attributes back.
						writer.WriteAttributeString("joystick", XmlConvert.ToString(axis.joystick));
						writer.WriteAttributeString("axis", XmlConvert.ToString(axis.axis));
						writer.WriteAttributeString("invert", XmlConvert.ToString(axis.invert));
						writer.WriteEndElement();
					}
					writer.WriteEndElement();
				}
				writer.WriteEndElement();
			}
		}
	}
}
