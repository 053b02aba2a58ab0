/*
 * Holds a result for one spot: score, stars, wave time, exit reason and five challenge flags. It
 * can be built from a Parse object and written to or read from XML. Two results for the same spot
 * are merged with the + operator.
 */
using UnityEngine;
using System.Xml.Serialization; 
using Parse; 

public class SpotResult : System.Xml.Serialization.IXmlSerializable 
{
	protected int m_SpotUniqueID;
	protected int score = 0;
	protected int stars = 0;
	protected float waveTime = 0.0f; // Time to arrive to finish line
	protected string exitReason = "FALL"; // "FALL", "DEATH" or "WON"
	/// <summary>
	/// Always five flags; AllChallengesDone, the + operator and FromParseObject all rely on length
	/// 5.
	/// </summary>
	protected bool[] challenges = new bool[5];
	

	public SpotResult()
	{
		for (int i = 0; i < 5; i++)
		{
			challenges[i] = false; 
		}
	}
	
	public SpotResult(int spotUniqueID)
	{
		m_SpotUniqueID = spotUniqueID; 
	}

	public int SpotUniqueID
	{
		get { return m_SpotUniqueID; }
		set { m_SpotUniqueID = value; }
	}
	
	public int Score
	{
		get { return score; }
		set { score = value; }
	}
	
	public int Stars
	{
		get { return stars; }
		set { stars = value; }
	}
		
	public float WaveTime
	{
		get { return waveTime; }
		set { waveTime = value;}
	}
	
	public string ExitReason
	{
		get { return exitReason; }
		set { exitReason = value; }
	}
	
	public bool[] Challenges
	{
		get { return challenges; }
		set { challenges = value; }
	}
	
	public bool AllChallengesDone()
	{
		for (int i = 0; i < 5; i++)
		{
			if (!challenges[i])
			{
				return false; 
			}
		}
		return true; 
	}

	
	public static SpotResult FromParseObject(ParseObject po)
	{
		SpotResult result = new SpotResult(po.Get<int>("SpotID")); 
		result.Score = po.Get<int>("Score"); 
		result.Stars = po.Get<int>("Stars"); 
		result.Challenges[0] = po.Get<bool>("Challenge0"); 
		result.Challenges[1] = po.Get<bool>("Challenge1"); 
		result.Challenges[2] = po.Get<bool>("Challenge2"); 
		result.Challenges[3] = po.Get<bool>("Challenge3"); 
		result.Challenges[4] = po.Get<bool>("Challenge4"); 
		return result; 
	}
	
	#region IXmlSerializable implementation
	public System.Xml.Schema.XmlSchema GetSchema ()
	{
		return null;
	}
	
	public void ReadXml (System.Xml.XmlReader _reader)
	{
		// Only the id, score and star attributes are read, and a missing attribute makes int.Parse
		// throw; ReadStartElement then consumes the element's start tag.
		_reader.MoveToContent(); 
		m_SpotUniqueID = int.Parse(_reader.GetAttribute("spot_unique_id")); 
		score = int.Parse(_reader.GetAttribute("score")); 
		stars = int.Parse(_reader.GetAttribute("nb_stars")); 
		// JUST GET ATTRIBUTES
		
		_reader.ReadStartElement(); 
	}
	
	public void WriteXml (System.Xml.XmlWriter _writer)
	{
		// Wave time, exit reason and challenges are not written, so they come back as defaults
		// after an XML round trip.
		_writer.WriteAttributeString("spot_unique_id", m_SpotUniqueID.ToString()); 
		_writer.WriteAttributeString("score", score.ToString()); 
		_writer.WriteAttributeString("nb_stars", stars.ToString()); 
	}
	
	
	public static SpotResult operator +(SpotResult sr1, SpotResult sr2)
	{
		// Keeps the best of both: the id of the left operand, the higher score and stars, and each
		// challenge done in either. For example, scores 120 and 90 with stars 1 and 2 give 120 and
		// 2; wave time and exit reason stay at their defaults.
		SpotResult sr = new SpotResult(sr1.SpotUniqueID); 
		
		sr.Score = Mathf.Max(sr1.Score, sr2.Score); 
		sr.Stars = Mathf.Max(sr1.Stars, sr2.Stars); 
		bool[] challenges = new bool[5]; 
		for (int i = 0; i < 5; i++)
		{
			challenges[i] = sr1.Challenges[i] || sr2.Challenges[i]; 
		}
		sr.Challenges = challenges; 
		
		
		return sr; 
	}
	#endregion
}
