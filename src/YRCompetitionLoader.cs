/*
 * Singleton MonoBehaviour that turns a YRFullCompetition into XML and back through XmlSerializer.
 * Instance reuses a loaded component, or attaches one to an object named after the type, creating
 * that object if needed. Loading goes through CreateSafeReader. Saving writes a declaration, a
 * DOCTYPE and indented XML with no namespace declarations. SaveCompetition and CompetitionToString
 * produce the same text, one as an instance method and one as a static method.
 */
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using UnityEngine;

public class YRCompetitionLoader : MonoBehaviour {

	// Instance
	private static YRCompetitionLoader mInstance;
	
	// Property
	public static YRCompetitionLoader Instance
	{
		get
		{
			// If no instance found (inside current scene), we check in the whole game ...
			if (mInstance == null)
			{
				// FindObjectOfType searches the loaded scenes for an active instance.
				mInstance = FindObjectOfType(typeof (YRCompetitionLoader)) as YRCompetitionLoader;

				// If the instance is still null, we create it
				if (mInstance == null)
				{
					string goName = typeof(YRCompetitionLoader).ToString();
					// An existing object with the type's name receives the component. A new object
					// is created only when none is found.
					GameObject go = GameObject.Find(goName);
					if (go == null) {
						go = new GameObject();
						go.name = goName;
					}
					
					mInstance = go.AddComponent<YRCompetitionLoader>();
				}
			}
			
			return mInstance;
		}
	}
	
	/// <summary>
	/// XmlResolver is null, so external DTDs and entities are never fetched. DTDs are still
	/// allowed, which is needed because SaveCompetition writes a DOCTYPE. The indentation it writes is
	/// skipped, as YRFullCompetition.ReadXml reads element after element.
	/// </summary>
	private static XmlReader CreateSafeReader(TextReader textReader){
		XmlReaderSettings readerSettings = new XmlReaderSettings();
#pragma warning disable 618
		readerSettings.DtdProcessing = DtdProcessing.Parse;
#pragma warning restore 618
		readerSettings.XmlResolver = null;
		readerSettings.IgnoreWhitespace = true;
		return XmlReader.Create(textReader, readerSettings);
	}
	
	public YRFullCompetition LoadCompetition(StreamReader reader){
		
		XmlSerializer serializer = new XmlSerializer(typeof(YRFullCompetition));
		YRFullCompetition loadedCompet = (YRFullCompetition) serializer.Deserialize(CreateSafeReader(reader));
		
		// This method owns the reader and closes it, so callers must not reuse it.
		reader.Close();
		
		return loadedCompet;
	}
	
	/// <summary>
	/// Static counterpart of LoadCompetition for XML that is already held in a string.
	/// </summary>
	public static YRFullCompetition LoadCompetitionFromString(string competitionString){
		
		YRFullCompetition loadedCompet;
		
		TextReader tReader = new StringReader(competitionString);
		XmlSerializer serializer = new XmlSerializer(typeof(YRFullCompetition));
		
		loadedCompet = (YRFullCompetition) serializer.Deserialize(CreateSafeReader(tReader));
		
		tReader.Close();
		
		return loadedCompet;
	}

	public string SaveCompetition(YRFullCompetition compet){

		string xmlCompetition;
		
		StringBuilder sb = new StringBuilder();
		XmlWriterSettings settings = new XmlWriterSettings ();
		settings.Encoding = Encoding.UTF8;
		settings.Indent = true;

		XmlWriter xmlOut = XmlWriter.Create(sb, settings);
		
		// Disposing the writer flushes it into sb, which must happen before sb.ToString reads the
		// text.
		using ( xmlOut ) {
			XmlSerializer serializer = new XmlSerializer(typeof(YRFullCompetition));
			
			XmlSerializerNamespaces emptyNs = new XmlSerializerNamespaces();	
			xmlOut.WriteStartDocument();		
			// The DOCTYPE's external identifier is never fetched on load, because the reader has a
			// null resolver and is set to parse DTDs.
			xmlOut.WriteDocType("Field1",null,"someObject.dtd",null);
			// Mapping the empty prefix to the empty namespace keeps XmlSerializer from adding its
			// default xsi and xsd declarations.
			emptyNs.Add("", "");
			
			serializer.Serialize(xmlOut, compet, emptyNs);
		}	
		
		xmlCompetition = sb.ToString();
		
		return xmlCompetition;
	}
	
	public static string CompetitionToString(YRFullCompetition compet){
		
		string xmlCompetition;
		
		StringBuilder sb = new StringBuilder();
		XmlWriterSettings settings = new XmlWriterSettings ();
		settings.Encoding = Encoding.UTF8;
		settings.Indent = true;
		XmlWriter xmlOut = XmlWriter.Create(sb, settings);
		
		using ( xmlOut ) {
			XmlSerializer serializer = new XmlSerializer(typeof(YRFullCompetition));
			XmlSerializerNamespaces emptyNs = new XmlSerializerNamespaces();	
			xmlOut.WriteStartDocument();		
			xmlOut.WriteDocType("Field1",null,"someObject.dtd",null);
			emptyNs.Add("", "");
			serializer.Serialize(xmlOut, compet, emptyNs);
		}
		
		xmlCompetition = sb.ToString();
		
		return xmlCompetition;
	}
	
}
