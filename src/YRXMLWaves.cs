/*
 * Supplies wave definitions as XML text, either from string literals built into the class or from
 * text assets under a Resources folder. getXMLWave maps an integer id from 0 to 25 through a
 * switch onto one getXML method per wave, and each of these returns a fixed XML document.
 * getXMLWaveFromFile instead looks a wave up by name with Resources.Load, and it returns the
 * getXMLSuperSuck document when no asset is found at that path. The class has no fields, so calls
 * share no state and can be made in any order. The literals come in three XML layouts: a wave
 * element with spot attributes that is usually followed by a couleur child, an import layout whose
 * key points carry id_model, and a layout with a color element beside the wave that holds param
 * values.
 */
using UnityEngine;

/// <summary>
/// Every member apart from the constructor is static, and the class declares no fields. Each getter
/// returns the same fixed literal on every call, and nothing is cached or changed between calls.
/// </summary>
public class YRXMLWaves 
{
	/// <summary>
	/// The constructor is empty and sets nothing up. Creating an instance gives a caller nothing
	/// that the static methods do not already provide, so callers can use the type name directly.
	/// </summary>
	public YRXMLWaves ()
	{
	}

	/// <summary>
	/// Turns a numeric wave id into that wave's XML text by dispatching to the matching getXML
	/// method. Ids 0 to 25 each map to exactly one method. Any other value, including negative ids,
	/// returns an empty string rather than throwing, because the switch has no default branch.
	/// </summary>
	public static string getXMLWave(int _idWave)
	{
		
		// This initial value is what callers receive for an unknown id. For example,
		// getXMLWave(26) or getXMLWave(-1) matches no case, so the method returns string.Empty
		// without writing to the variable again.
		string l_resultXmlWave = string.Empty;
		
		// The case ids are contiguous from 0 to 25 and do not follow the order of the methods
		// further down. Adding a wave means adding a case here with a new, unused id. Reusing an
		// id is a compile error in C#, so an existing mapping cannot be replaced by accident.
		switch(_idWave)
		{
			//Super Suck
			case 0 :
			// Id 0 returns the getXMLSuperSuck document. getXMLWaveFromFile also falls back to
			// this same document when a named asset is missing, so editing that method changes
			// both lookup paths.
			l_resultXmlWave = getXMLSuperSuck();
			break;
			
			//LaPiste
			case 1 :
			// Id 1 returns getXMLLaPiste. Its wave element holds nine param elements (seven colors
			// and two floats) ahead of the key points, and a couleur element comes after them.
			l_resultXmlWave = getXMLLaPiste();
			break;
			
			//El Gringo
			case 2 :
			// Id 2 returns getXMLElGringo. It uses the same arrangement as id 1: nine param
			// elements inside the wave, then the key points, then a couleur element.
			l_resultXmlWave = getXMLElGringo();
			break;
			
			//WAIMEA BAY
			case 3 :
			// Id 3 returns getXMLWaimea. Its largeur='400' is the largest largeur among the
			// literals that carry one, and its last key point sits at x 395.5.
			l_resultXmlWave = getXMLWaimea();
			break;
			
			//AILEENS 688999
			case 4 :
			// Id 4 returns getXMLAileens. Like ids 1 and 2 it carries nine param elements and a
			// couleur element. Its nb_points='16' matches its sixteen key_point elements.
			l_resultXmlWave = getXMLAileens();
			break;
			
			//Itacoatiara 1112096
			case 5 :
			// Id 5 returns getXMLItacoatiara. Its key-point y values fall after the is_start point
			// to a low of 2 at the is_start_tow point, then rise again before the final point.
			l_resultXmlWave = getXMLItacoatiara();
			break;

			//puerto_escondido du 14 10
			case 6 :
			// Id 6 returns getXMLPuerto. Here the is_start_tow flag sits on an earlier key point
			// than is_start: x 61 against x 104.28.
			l_resultXmlWave = getXMLPuerto();
			break;

			//shark island
			case 7 :
			// Id 7 returns getXMLShark. Its is_start_tow flag is on the very first key point at x
			// 0, while is_start sits at x 69.58.
			l_resultXmlWave = getXMLShark();
			break;

			//banzai pipeline
			case 8 :
			// Id 8 returns getXMLPipe. As in id 6, the tow-start point (x 58) comes before the
			// start point (x 105) in key-point order.
			l_resultXmlWave = getXMLPipe();
			break;

			//Shipstern bluff
			case 9 :
			// Id 9 returns getXMLShipstern. Its wave element ends right after the last key_point
			// and has no couleur child, unlike most of the ids above.
			l_resultXmlWave = getXMLShipstern();
			break;	

			//wedge mandurah
			case 10 :
			// Id 10 returns getXMLMandurah. Its largeur='120' is the smallest largeur among the
			// literals, and nb_points='18' matches its eighteen key points.
			l_resultXmlWave = getXMLMandurah();
			break;	

			//vague sortie de mousse
			case 11 :
			// Id 11 returns getXMLSortieMousse, the first of ids 11 to 16. Each of these has
			// exactly three key points, random='0' and the same spot attributes, including
			// spot_id='3315'.
			l_resultXmlWave = getXMLSortieMousse();
			break;	
			
			//vague lente
			case 12 :
			// Id 12 returns getXMLVagueLente. It is a three-point wave whose endpoints keep h='3'
			// instead of 0, and whose middle point has a lip attribute.
			l_resultXmlWave = getXMLVagueLente();
			break;	
			
			//Vague pas creuse
			case 13 :
			// Id 13 returns getXMLPashollow. All three of its key points share hollow='1' and
			// h='2'.
			l_resultXmlWave = getXMLPashollow();
			break;	
			
			//Vague Arica
			case 14 :
			// Id 14 returns getXMLArica. It is a three-point wave with three param elements inside
			// the wave element and no couleur element.
			l_resultXmlWave = getXMLArica();
			break;	
		
			//hollowness2
			case 15 :
			// Id 15 returns getXMLhollow2. All three of its key points share h='5' and hollow='2'.
			l_resultXmlWave = getXMLhollow2();
			break;	
			
			//hollowness0
			case 16 :
			// Id 16 returns getXMLhollow0. All three of its points have hollow='0', and h goes 1,
			// 2, 1 from the first point to the last.
			l_resultXmlWave = getXMLhollow0();
			break;	
			
			//screenshotOurs
			case 17 :
			// Id 17 returns getXMLOurs. Its couleur element has id 30, the same couleur id that
			// getXMLSuperSuck uses.
			l_resultXmlWave = getXMLOurs();
			break;		
			
			//the right
			case 18 :
			// Id 18 returns getXMLTheRight, a 23-point wave in the spot-attribute layout with a
			// couleur element of id 29.
			l_resultXmlWave = getXMLTheRight();
			break;			
			
			//Safi 
			case 19 :
			// Id 19 returns getXMLSafi, which uses the import layout. The answer element has no
			// attributes, the wave has no spot attributes, and the color is given only as id_color
			// on the wave.
			l_resultXmlWave = getXMLSafi();
			break;			
			
			//Trailer 
			case 20 :
			// Id 20 returns getXMLTrailer. It has twelve key points, matching nb_points='12', no
			// couleur element, and the same spot_id='3315' as ids 11 to 16.
			l_resultXmlWave = getXMLTrailer();
			break;
			
			//Tuto 
			case 21 :
			// Id 21 returns getXMLTuto, the second import-layout wave. Unlike getXMLSafi, its key
			// points carry an id attribute next to id_model.
			l_resultXmlWave = getXMLTuto();
			break;

			//Seal Beach 
			case 22 :
			// Id 22 returns getXMLSealBeach, the first of ids 22 to 25. These use the third
			// layout: the wave carries id_color, and a separate color element follows the wave
			// inside answer.
			l_resultXmlWave = getXMLSealBeach();
			break;

			//Hua 
			case 23 :
			// Id 23 returns getXMLHua. In this layout the color element's id, 32, equals the
			// wave's id_color.
			l_resultXmlWave = getXMLHua();
			break;	
			
			//Cacimba 
			case 24 :
			// Id 24 returns getXMLCacimba. Its color id, 27, matches the wave's id_color='27'.
			l_resultXmlWave = getXMLCacimba();
			break;	
			
			//Wedge 
			case 25 :
			// Id 25 returns getXMLWedge, the highest id handled. A new wave would take id 26 and
			// would need its own case here.
			l_resultXmlWave = getXMLWedge();
			break;

		}
		
		// Returns either the chosen document or the empty initial value. An empty string is the
		// only sign the caller gets that the id was not recognised.
		return l_resultXmlWave;	
		
	}
	
	
	
	// #########################################
	// XML OF ALL WAVES HERE
	
	public static string getXMLSuperSuck()
	{		
		//v4
		return @"<?xml version='1.0' encoding='utf-8'?><answer error='0' dt_script='0.00834798812866'><wave id='514' name='[Community Freeride] BodyboardSupersucks #3' id_utilisateur='1' largeur='250' longueur='138.65' debut_camera_y='-2' debut_camera_z='2' random='5' type_fond='3' temperature_eau='28' type_deferlement='2' popularite='1' orientation_vent='3' orientation_houle='6' maree='3' spot_id='3079' spot_name='Super Suck' spot_ville='Maluk' spot_region='Sumbawa' spot_id_pays='100' spot_lat='-8.931' spot_lon='116.74' spot_name_pays='Indonesia' spot_code_pays='ID' id_houle='5' houle_min='2' houle_max='2.5' wave_length='33' nb_points='45'><key_point id='18770' x='0' y='0' h='0' hollow='0' is_start='0' is_start_tow='1'/><key_point id='19089' x='11.8' y='126.65' h='1.5' hollow='0' is_start='0' is_start_tow='0'/><key_point id='19090' x='21.6' y='135.85' h='2' hollow='3' is_start='0' is_start_tow='0'/><key_point id='19091' x='34.8' y='138.65' h='2.5' hollow='5' is_start='0' is_start_tow='0'/><key_point id='19130' x='55.5' y='138.5' h='2.5' hollow='5' is_start='1' is_start_tow='0'/><key_point id='18771' x='60.5' y='137' h='2.5' hollow='5' is_start='0' is_start_tow='0'/><key_point id='19092' x='68' y='132' h='2.5' hollow='5' is_start='0' is_start_tow='0'/><key_point id='19093' x='73' y='127' h='2.5' hollow='5' is_start='0' is_start_tow='0'/><key_point id='19094' x='78' y='122' h='2.5' hollow='5' is_start='0' is_start_tow='0'/><key_point id='19095' x='80' y='122' h='2.3' hollow='5' is_start='0' is_start_tow='0'/><key_point id='19096' x='85' y='117' h='2.4' hollow='5' is_start='0' is_start_tow='0'/><key_point id='19097' x='90' y='112' h='2.4' hollow='5' is_start='0' is_start_tow='0'/><key_point id='19098' x='91.5' y='112.5' h='2.2' hollow='5' is_start='0' is_start_tow='0'/><key_point id='19099' x='93' y='113' h='2' hollow='5' is_start='0' is_start_tow='0'/><key_point id='19100' x='98' y='108' h='2.1' hollow='5' is_start='0' is_start_tow='0'/><key_point id='19101' x='99.5' y='108.5' h='1.9' hollow='5' is_start='0' is_start_tow='0'/><key_point id='19102' x='101' y='109' h='1.7' hollow='5' is_start='0' is_start_tow='0'/><key_point id='19103' x='106' y='104' h='2.1' hollow='5' is_start='0' is_start_tow='0'/><key_point id='19104' x='111' y='99' h='2.1' hollow='5' is_start='0' is_start_tow='0'/><key_point id='19105' x='118.5' y='94' h='2.1' hollow='5' is_start='0' is_start_tow='0'/><key_point id='19106' x='123.5' y='84' h='2.1' hollow='5' is_start='0' is_start_tow='0'/><key_point id='19107' x='128.5' y='79' h='2.1' hollow='5' is_start='0' is_start_tow='0'/><key_point id='19108' x='138.5' y='74' h='2.1' hollow='5' is_start='0' is_start_tow='0'/><key_point id='19109' x='143.5' y='64' h='2' hollow='5' is_start='0' is_start_tow='0'/><key_point id='19110' x='148.5' y='59' h='2' hollow='5' is_start='0' is_start_tow='0'/><key_point id='19111' x='150' y='59.5' h='1.8' hollow='5' is_start='0' is_start_tow='0'/><key_point id='19112' x='151.5' y='60' h='1.6' hollow='5' is_start='0' is_start_tow='0'/><key_point id='19113' x='156.5' y='55' h='1.9' hollow='5' is_start='0' is_start_tow='0'/><key_point id='19114' x='161.5' y='50' h='1.9' hollow='5' is_start='0' is_start_tow='0'/><key_point id='19115' x='163' y='50' h='1.7' hollow='5' is_start='0' is_start_tow='0'/><key_point id='19116' x='164.5' y='50' h='1.5' hollow='5' is_start='0' is_start_tow='0'/><key_point id='19117' x='169.5' y='40' h='1.7' hollow='5' is_start='0' is_start_tow='0'/><key_point id='19118' x='174.5' y='35' h='1.7' hollow='5' is_start='0' is_start_tow='0'/><key_point id='19119' x='182' y='30' h='1.7' hollow='5' is_start='0' is_start_tow='0'/><key_point id='19120' x='184' y='31' h='1.5' hollow='5' is_start='0' is_start_tow='0'/><key_point id='19121' x='189' y='21' h='1.6' hollow='5' is_start='0' is_start_tow='0'/><key_point id='19122' x='194' y='16' h='1.6' hollow='5' is_start='0' is_start_tow='0'/><key_point id='19123' x='195.5' y='16.5' h='1.4' hollow='5' is_start='0' is_start_tow='0'/><key_point id='19124' x='197' y='17' h='1.2' hollow='5' is_start='0' is_start_tow='0'/><key_point id='19125' x='202' y='12' h='1.4' hollow='5' is_start='0' is_start_tow='0'/><key_point id='19126' x='203.5' y='12.5' h='1.2' hollow='5' is_start='0' is_start_tow='0'/><key_point id='19127' x='205' y='13' h='1' hollow='5' is_start='0' is_start_tow='0'/><key_point id='19128' x='206' y='3.05' h='1' hollow='5' is_start='0' is_start_tow='0'/><key_point id='19129' x='225.2' y='3.05' h='0.5' hollow='3' is_start='0' is_start_tow='0'/><key_point id='18772' x='233.6' y='0' h='0' hollow='0' is_start='0' is_start_tow='0'/><couleur id='30' name='(bleu vert g-land)'/></wave></answer>";
	}
	
	//VAGUE MOCHE SELL
	public static string getXMLElConfital()
	{		
		//v4
		return @"<?xml version='1.0' encoding='utf-8'?><answer error='0' dt_script='0.0251710414886'><wave id='521' name='[Community Freeride] Bodyboard El Confital #11' id_utilisateur='1' largeur='200' longueur='79.0666666667' debut_camera_y='-2' debut_camera_z='2' random='5' type_fond='2' temperature_eau='23' type_deferlement='0' popularite='1' orientation_vent='2' orientation_houle='7' maree='3' spot_id='2749' spot_name='El Confital' spot_ville='Las Palmas' spot_region='Gran Canaria' spot_id_pays='241' spot_lat='28.166' spot_lon='-15.442' spot_name_pays='Canary Islands' spot_code_pays='YI' id_houle='6' houle_min='2.5' houle_max='3' wave_length='18' nb_points='27'><key_point id='18791' x='0' y='0' h='0' hollow='0' is_start='0' is_start_tow='0'/><key_point id='19519' x='2.8' y='5.06666666667' h='1' hollow='1' is_start='0' is_start_tow='0'/><key_point id='19520' x='5.6' y='10.0666666667' h='1' hollow='2' is_start='0' is_start_tow='0'/><key_point id='19521' x='11' y='16.2666666667' h='1.2' hollow='2' is_start='0' is_start_tow='0'/><key_point id='19522' x='13' y='15.8666666667' h='1.4' hollow='2' is_start='0' is_start_tow='0'/><key_point id='19523' x='14.6' y='15.6666666667' h='1.6' hollow='2' is_start='0' is_start_tow='0'/><key_point id='19524' x='18' y='21.8666666667' h='1.6' hollow='3' is_start='0' is_start_tow='0'/><key_point id='19525' x='21.8' y='26.2666666667' h='1.6' hollow='4' is_start='0' is_start_tow='0'/><key_point id='19526' x='25.9' y='33.5' h='1.6' hollow='5' is_start='0' is_start_tow='0'/><key_point id='19527' x='27.4' y='33' h='1.8' hollow='5' is_start='0' is_start_tow='0'/><key_point id='19528' x='28.9' y='32.5' h='2' hollow='5' is_start='0' is_start_tow='0'/><key_point id='19529' x='33.9' y='37.5' h='2' hollow='5' is_start='0' is_start_tow='0'/><key_point id='19530' x='35.4' y='37' h='2.2' hollow='5' is_start='0' is_start_tow='0'/><key_point id='19531' x='36.9' y='36.5' h='2.4' hollow='4' is_start='0' is_start_tow='0'/><key_point id='19532' x='44.4' y='41.5' h='2.4' hollow='4' is_start='0' is_start_tow='0'/><key_point id='19533' x='49.4' y='46.5' h='2.4' hollow='2' is_start='0' is_start_tow='0'/><key_point id='19534' x='54.4' y='51.5' h='2.4' hollow='2' is_start='0' is_start_tow='0'/><key_point id='19535' x='61' y='60.2666666667' h='2.4' hollow='3' is_start='0' is_start_tow='0'/><key_point id='19536' x='68.6' y='65.8666666667' h='2.6' hollow='4' is_start='0' is_start_tow='0'/><key_point id='19537' x='69.8' y='66.0666666667' h='2.57' hollow='4' is_start='0' is_start_tow='0'/><key_point id='19538' x='74.6' y='73.0666666667' h='2.9' hollow='3' is_start='0' is_start_tow='0'/><key_point id='18792' x='79.6' y='77.4666666667' h='3' hollow='4' is_start='1' is_start_tow='0'/><key_point id='19539' x='103.8' y='78.6666666667' h='2.5' hollow='4' is_start='0' is_start_tow='0'/><key_point id='19540' x='112.8' y='79.0666666667' h='2.5' hollow='4' is_start='0' is_start_tow='0'/><key_point id='19541' x='122' y='77.0666666667' h='2' hollow='2' is_start='0' is_start_tow='0'/><key_point id='19542' x='129.2' y='73.2666666667' h='1.5' hollow='0' is_start='0' is_start_tow='1'/><key_point id='18793' x='143.6' y='0' h='0' hollow='0' is_start='0' is_start_tow='0'/><couleur id='15' name='(bleu vert new pier 2)'/></wave></answer>";
	}
	
	//OURS
	public static string getXMLOurs()
	{		
		//v4
		return @"<?xml version='1.0' encoding='utf-8'?><answer error='0' dt_script='0.00809097290039'><wave id='528' name='[Community Freeride] Bodyboard Ours #17' id_utilisateur='1' largeur='200' longueur='57.4' debut_camera_y='-2' debut_camera_z='2' random='5' type_fond='2' temperature_eau='15' type_deferlement='1' popularite='1' orientation_vent='0' orientation_houle='0' maree='0' spot_id='10127' spot_name='Ours' spot_ville='Maroubra' spot_region='NSW' spot_id_pays='13' spot_lat='-33.9577419954' spot_lon='151.266975403' spot_name_pays='Australia' spot_code_pays='AU' id_houle='7' houle_min='3' houle_max='4' wave_length='13' nb_points='21'><key_point id='18812' x='0' y='0' h='0' hollow='0' is_start='0' is_start_tow='0'/><key_point id='19733' x='8.5' y='10.5' h='1.6' hollow='3' is_start='0' is_start_tow='0'/><key_point id='19734' x='13.5' y='15.5' h='1.6' hollow='3' is_start='0' is_start_tow='0'/><key_point id='19735' x='18.5' y='20.5' h='1.6' hollow='5' is_start='0' is_start_tow='0'/><key_point id='19736' x='23.5' y='30.5' h='1.6' hollow='5' is_start='0' is_start_tow='0'/><key_point id='19737' x='28.5' y='35.5' h='1.6' hollow='5' is_start='0' is_start_tow='0'/><key_point id='19738' x='30' y='35' h='1.8' hollow='5' is_start='0' is_start_tow='0'/><key_point id='19739' x='31.5' y='34.5' h='2' hollow='5' is_start='0' is_start_tow='0'/><key_point id='19740' x='36.5' y='39.5' h='2.1' hollow='5' is_start='0' is_start_tow='0'/><key_point id='19741' x='38' y='39' h='2.3' hollow='5' is_start='0' is_start_tow='0'/><key_point id='19742' x='39.5' y='38.5' h='2.6' hollow='5' is_start='0' is_start_tow='0'/><key_point id='19748' x='44.5' y='41' h='2.7' hollow='5' is_start='0' is_start_tow='0'/><key_point id='19743' x='49.5' y='43.5' h='2.8' hollow='5' is_start='0' is_start_tow='0'/><key_point id='19744' x='51' y='43.5' h='3' hollow='5' is_start='0' is_start_tow='0'/><key_point id='19745' x='52.5' y='43.5' h='3.2' hollow='5' is_start='0' is_start_tow='0'/><key_point id='19749' x='57.5' y='46' h='2.8' hollow='5' is_start='0' is_start_tow='0'/><key_point id='19746' x='62.5' y='48.5' h='2.5' hollow='5' is_start='0' is_start_tow='0'/><key_point id='19750' x='67.5' y='51' h='2.2' hollow='5' is_start='0' is_start_tow='0'/><key_point id='18813' x='72.5' y='53.5' h='2' hollow='5' is_start='1' is_start_tow='0'/><key_point id='19747' x='113.9' y='57.4' h='2' hollow='5' is_start='0' is_start_tow='0'/><key_point id='18814' x='138.1' y='0' h='0' hollow='0' is_start='0' is_start_tow='1'/><couleur id='30' name='(bleu vert g-land)'/></wave></answer>";
	}
	
	
	/// <summary>
	/// Returns the Waimea document in the spot-attribute layout. Its longueur='157.5' equals the
	/// largest key-point y, found at point 18854. is_start sits at x 176.5 and is_start_tow at x
	/// 268, and the key points end at x 395.5 inside largeur='400'.
	/// </summary>
	public static string getXMLWaimea()
	{		
		//v4
		return @"<?xml version='1.0' encoding='utf-8'?><answer error='0' dt_script='0.00841617584229'><wave id='493' name='[Community Freeride] Waimea Bay' id_utilisateur='1' largeur='400' longueur='157.5' debut_camera_y='-2' debut_camera_z='2' random='5' type_fond='2' temperature_eau='26' type_deferlement='0' popularite='1' orientation_vent='3' orientation_houle='7' maree='6' spot_id='3550' spot_name='Waimea Bay' spot_ville='Waimea Bay' spot_region='Oahu' spot_id_pays='242' spot_lat='21.643' spot_lon='-158.066' spot_name_pays='Hawaii' spot_code_pays='HI' id_houle='8' houle_min='4' houle_max='6' wave_length='37' nb_points='39'><key_point id='18707' x='0' y='0' h='0' hollow='0' is_start='0' is_start_tow='0'/><key_point id='18844' x='17.5' y='42.25' h='2.5' hollow='2' is_start='0' is_start_tow='0'/><key_point id='18845' x='37.25' y='42.25' h='3' hollow='5' is_start='0' is_start_tow='0'/><key_point id='18857' x='55' y='42' h='3' hollow='5' is_start='0' is_start_tow='0'/><key_point id='18858' x='57.75' y='43.75' h='3' hollow='5' is_start='0' is_start_tow='0'/><key_point id='18887' x='60.25' y='43' h='3' hollow='5' is_start='0' is_start_tow='0'/><key_point id='18878' x='61.25' y='45' h='3' hollow='5' is_start='0' is_start_tow='0'/><key_point id='18879' x='63' y='43.5' h='3' hollow='5' is_start='0' is_start_tow='0'/><key_point id='18880' x='65.25' y='42.75' h='3' hollow='5' is_start='0' is_start_tow='0'/><key_point id='18859' x='67' y='47' h='3' hollow='5' is_start='0' is_start_tow='0'/><key_point id='18881' x='69.25' y='46' h='3' hollow='5' is_start='0' is_start_tow='0'/><key_point id='18846' x='70.75' y='47.5' h='3' hollow='5' is_start='0' is_start_tow='0'/><key_point id='18874' x='72.5' y='45.25' h='3.5' hollow='5' is_start='0' is_start_tow='0'/><key_point id='18875' x='74.5' y='46.75' h='3.5' hollow='5' is_start='0' is_start_tow='0'/><key_point id='18882' x='75.75' y='49.5' h='3.5' hollow='5' is_start='0' is_start_tow='0'/><key_point id='18860' x='77.75' y='48.75' h='3.5' hollow='5' is_start='0' is_start_tow='0'/><key_point id='18883' x='79' y='49.75' h='3.5' hollow='5' is_start='0' is_start_tow='0'/><key_point id='18884' x='81' y='52.5' h='3.5' hollow='5' is_start='0' is_start_tow='0'/><key_point id='18885' x='83' y='51' h='3.5' hollow='5' is_start='0' is_start_tow='0'/><key_point id='18886' x='85.75' y='52.5' h='3.5' hollow='5' is_start='0' is_start_tow='0'/><key_point id='18861' x='88.5' y='51.5' h='3.5' hollow='5' is_start='0' is_start_tow='0'/><key_point id='18847' x='92.25' y='52.75' h='3.5' hollow='5' is_start='0' is_start_tow='0'/><key_point id='18848' x='99.5' y='57' h='4' hollow='3' is_start='0' is_start_tow='0'/><key_point id='18869' x='106' y='66.25' h='4.2' hollow='2' is_start='0' is_start_tow='0'/><key_point id='18870' x='111.75' y='77' h='4.4' hollow='2' is_start='0' is_start_tow='0'/><key_point id='18876' x='117.25' y='86.75' h='4.6' hollow='2' is_start='0' is_start_tow='0'/><key_point id='18871' x='121.5' y='83.5' h='4.6' hollow='2' is_start='0' is_start_tow='0'/><key_point id='18872' x='126.5' y='95.25' h='4.8' hollow='2' is_start='0' is_start_tow='0'/><key_point id='18877' x='130.25' y='105.25' h='5' hollow='2' is_start='0' is_start_tow='0'/><key_point id='18873' x='133.25' y='104' h='5' hollow='2' is_start='0' is_start_tow='0'/><key_point id='18868' x='139' y='115' h='5.2' hollow='3' is_start='0' is_start_tow='0'/><key_point id='18851' x='146' y='125' h='5.4' hollow='4' is_start='0' is_start_tow='0'/><key_point id='18852' x='156' y='133' h='5.6' hollow='4' is_start='0' is_start_tow='0'/><key_point id='18708' x='176.5' y='143.5' h='6' hollow='4' is_start='1' is_start_tow='0'/><key_point id='18853' x='196.333333333' y='155' h='6' hollow='4' is_start='0' is_start_tow='0'/><key_point id='18854' x='223' y='157.5' h='6' hollow='4' is_start='0' is_start_tow='0'/><key_point id='18855' x='246' y='153' h='5.5' hollow='2' is_start='0' is_start_tow='0'/><key_point id='18856' x='268' y='145' h='5' hollow='0' is_start='0' is_start_tow='1'/><key_point id='18709' x='395.5' y='0' h='0' hollow='0' is_start='0' is_start_tow='0'/><couleur id='10' name='(bleu roi)'/></wave></answer>";
	}
	
	
	/// <summary>
	/// Returns the document for id 18. Its longueur='48.5' equals the largest y, at point 18827.
	/// The is_start point at x 86.5 comes before the is_start_tow point at x 138.58, and a couleur
	/// element of id 29 closes the wave.
	/// </summary>
	public static string getXMLTheRight()
	{		
		//v4
		return @"<?xml version='1.0' encoding='utf-8'?><answer error='0' dt_script='0.0087718963623'><wave id='492' name='[Community Freeride] The Right' id_utilisateur='1' largeur='150' longueur='48.5' debut_camera_y='-2' debut_camera_z='2' random='5' type_fond='2' temperature_eau='18' type_deferlement='1' popularite='1' orientation_vent='0' orientation_houle='0' maree='0' spot_id='10103' spot_name='The Right' spot_ville='Unknown' spot_region='Wa, South West' spot_id_pays='13' spot_lat='-34.6332079114' spot_lon='115.356445312' spot_name_pays='Australia' spot_code_pays='AU' id_houle='7' houle_min='3' houle_max='4' wave_length='11' nb_points='23'><key_point id='18704' x='0' y='0' h='0' hollow='0' is_start='0' is_start_tow='0'/><key_point id='18837' x='38.6666666667' y='6' h='2' hollow='3' is_start='0' is_start_tow='0'/><key_point id='18834' x='43.3333333333' y='11.6666666667' h='2' hollow='3' is_start='0' is_start_tow='0'/><key_point id='18838' x='46.5' y='17.1666666667' h='2' hollow='3' is_start='0' is_start_tow='0'/><key_point id='18830' x='49.6666666667' y='22.6666666667' h='2' hollow='5' is_start='0' is_start_tow='0'/><key_point id='18839' x='52.6666666667' y='27' h='3' hollow='5' is_start='0' is_start_tow='0'/><key_point id='18831' x='55.6666666667' y='31.3333333333' h='3' hollow='5' is_start='0' is_start_tow='0'/><key_point id='18840' x='58.2916666667' y='34.3333333333' h='4' hollow='5' is_start='0' is_start_tow='0'/><key_point id='18841' x='60.9166666667' y='37.3333333333' h='4' hollow='5' is_start='0' is_start_tow='0'/><key_point id='18842' x='63.5416666667' y='40.3333333333' h='4' hollow='5' is_start='0' is_start_tow='0'/><key_point id='18835' x='66.1666666667' y='43.3333333333' h='4' hollow='5' is_start='0' is_start_tow='0'/><key_point id='18843' x='70.25' y='45' h='4' hollow='5' is_start='0' is_start_tow='0'/><key_point id='18824' x='74.3333333333' y='46.6666666667' h='4' hollow='5' is_start='0' is_start_tow='0'/><key_point id='18832' x='76.8333333333' y='47.1666666667' h='4' hollow='5' is_start='0' is_start_tow='0'/><key_point id='18825' x='79.3333333333' y='47.6666666667' h='4' hollow='5' is_start='0' is_start_tow='0'/><key_point id='18833' x='82.3333333333' y='46.5833333333' h='4' hollow='5' is_start='0' is_start_tow='0'/><key_point id='18705' x='86.5' y='46.3333333333' h='4' hollow='5' is_start='1' is_start_tow='0'/><key_point id='18826' x='90.3333333333' y='47' h='4' hollow='5' is_start='0' is_start_tow='0'/><key_point id='18827' x='95.3333333333' y='48.5' h='4' hollow='5' is_start='0' is_start_tow='0'/><key_point id='18828' x='105.333333333' y='45.5' h='3.5' hollow='3' is_start='0' is_start_tow='0'/><key_point id='18829' x='125.333333333' y='35.5' h='3' hollow='0' is_start='0' is_start_tow='0'/><key_point id='18836' x='138.583333333' y='17.75' h='3' hollow='0' is_start='0' is_start_tow='1'/><key_point id='18706' x='151.833333333' y='0' h='0' hollow='0' is_start='0' is_start_tow='0'/><couleur id='29' name='(bleu sombre)'/></wave></answer>";
	}
	
	/// <summary>
	/// Returns the Shipstern document. Its longueur='59' equals the y of point 19682, the highest
	/// point. The is_start_tow flag is on the final key point at y 0, and no couleur element
	/// follows the key points.
	/// </summary>
	public static string getXMLShipstern()
	{		
		//v4
		return @"<?xml version='1.0' encoding='utf-8'?><answer error='0' dt_script='0.00792193412781'><wave id='526' name='[Community Freeride] Bodyboard Shipstern #15' id_utilisateur='1' largeur='200' longueur='59' debut_camera_y='-2' debut_camera_z='2' random='5' type_fond='2' temperature_eau='12' type_deferlement='0' popularite='1' orientation_vent='8' orientation_houle='4' maree='2' spot_id='3334' spot_name='Shipstern Bluff' spot_ville='Stormlea' spot_region='Tas, Hobart' spot_id_pays='13' spot_lat='-43.198' spot_lon='147.721' spot_name_pays='Australia' spot_code_pays='AU' id_houle='8' houle_min='4' houle_max='6' wave_length='14' nb_points='21'><key_point id='18806' x='0' y='0' h='0' hollow='0' is_start='0' is_start_tow='0'/><key_point id='19667' x='3.83333333333' y='8.16666666667' h='1.2' hollow='2' is_start='0' is_start_tow='0'/><key_point id='19668' x='7.5' y='15.1666666667' h='2' hollow='2' is_start='0' is_start_tow='0'/><key_point id='19669' x='12.8333333333' y='22.1666666667' h='2.4' hollow='5' is_start='0' is_start_tow='0'/><key_point id='19670' x='17.5' y='26.8333333333' h='2.6' hollow='5' is_start='0' is_start_tow='0'/><key_point id='19671' x='19.8333333333' y='26.5' h='2.9' hollow='5' is_start='0' is_start_tow='0'/><key_point id='19672' x='22.5' y='26.1666666667' h='3.1' hollow='5' is_start='0' is_start_tow='0'/><key_point id='19673' x='25.8333333333' y='29.5' h='3.2' hollow='5' is_start='0' is_start_tow='0'/><key_point id='19674' x='30.8333333333' y='34.5' h='3.4' hollow='5' is_start='0' is_start_tow='0'/><key_point id='19675' x='36.0666666667' y='39.0666666667' h='3.6' hollow='5' is_start='0' is_start_tow='0'/><key_point id='19676' x='46' y='44' h='3.7' hollow='5' is_start='0' is_start_tow='0'/><key_point id='19677' x='47.5' y='44' h='3.9' hollow='5' is_start='0' is_start_tow='0'/><key_point id='19678' x='49' y='44' h='4.1' hollow='5' is_start='0' is_start_tow='0'/><key_point id='19679' x='50.5' y='43.5' h='4.3' hollow='5' is_start='0' is_start_tow='0'/><key_point id='19680' x='52' y='43' h='4.5' hollow='5' is_start='0' is_start_tow='0'/><key_point id='18807' x='56.8333333333' y='44.8333333333' h='4.5' hollow='5' is_start='1' is_start_tow='0'/><key_point id='19681' x='80' y='56' h='4.5' hollow='5' is_start='0' is_start_tow='0'/><key_point id='19682' x='90' y='59' h='4.5' hollow='5' is_start='0' is_start_tow='0'/><key_point id='19683' x='100' y='56' h='3.5' hollow='3' is_start='0' is_start_tow='0'/><key_point id='19684' x='120' y='46' h='3' hollow='0' is_start='0' is_start_tow='0'/><key_point id='18808' x='141.444444444' y='0' h='0' hollow='0' is_start='0' is_start_tow='1'/></wave></answer>";
	}
	
	/// <summary>
	/// Returns the document for id 10. Its largeur is 120, and its longueur of 45.2952380952 equals
	/// the y shared by the two key points just before the last one.
	/// </summary>
	public static string getXMLMandurah()
	{		
				// The eighteen key_point elements match nb_points='18'. is_start is on point 18798
				// at x 56.9, and is_start_tow is on the final point 18799 at y 0, which puts both
				// flags in the later part of the list.
				return @"<?xml version='1.0' encoding='utf-8'?><answer error='0' dt_script='0.0102009773254'><wave id='523' name='[Community Freeride] Bodyboard Mandurah Wedge #12' id_utilisateur='1' largeur='120' longueur='45.2952380952' debut_camera_y='-2' debut_camera_z='2' random='5' type_fond='1' temperature_eau='18' type_deferlement='1' popularite='2' orientation_vent='2' orientation_houle='0' maree='0' spot_id='10122' spot_name='Mandurah Wedge' spot_ville='Mandurah' spot_region='Wa, South West' spot_id_pays='13' spot_lat='-32.6029401159' spot_lon='115.627326965' spot_name_pays='Australia' spot_code_pays='AU' id_houle='7' houle_min='3' houle_max='4' wave_length='10' nb_points='18'><key_point id='18797' x='0' y='0' h='0' hollow='0' is_start='0' is_start_tow='0'/><key_point id='19568' x='8.47619047615' y='20.2714285714' h='1' hollow='1' is_start='0' is_start_tow='0'/><key_point id='19569' x='17.8333333333' y='5.62857142857' h='1.5' hollow='1' is_start='0' is_start_tow='0'/><key_point id='19581' x='23.5' y='13.1285714286' h='1.6' hollow='4' is_start='0' is_start_tow='0'/><key_point id='19577' x='26' y='17.7952380952' h='1.6' hollow='4' is_start='0' is_start_tow='0'/><key_point id='19578' x='29' y='23.4619047619' h='2' hollow='5' is_start='0' is_start_tow='0'/><key_point id='19579' x='33.6666666666' y='29.7952380952' h='2.5' hollow='5' is_start='0' is_start_tow='0'/><key_point id='19570' x='37' y='32.7952380952' h='3' hollow='5' is_start='0' is_start_tow='0'/><key_point id='19571' x='39.5' y='32.4619047619' h='3.2' hollow='5' is_start='0' is_start_tow='0'/><key_point id='19572' x='41.1666666666' y='32.1285714286' h='3' hollow='5' is_start='0' is_start_tow='0'/><key_point id='19573' x='42.9047619047' y='31.8428571429' h='2.3' hollow='5' is_start='0' is_start_tow='0'/><key_point id='19574' x='46' y='34.7952380952' h='1.7' hollow='5' is_start='0' is_start_tow='0'/><key_point id='19575' x='49.7619047619' y='37.4142857143' h='1.5' hollow='3' is_start='0' is_start_tow='0'/><key_point id='19580' x='54.3333333333' y='41.4142857143' h='1.5' hollow='1' is_start='0' is_start_tow='0'/><key_point id='18798' x='56.9047619047' y='42.8428571429' h='1.5' hollow='1' is_start='1' is_start_tow='0'/><key_point id='19576' x='66.3476190476' y='45.2952380952' h='1.4' hollow='3' is_start='0' is_start_tow='0'/><key_point id='19582' x='74.3476190476' y='45.2952380952' h='1.4' hollow='3' is_start='0' is_start_tow='0'/><key_point id='18799' x='103.347619048' y='0' h='0' hollow='0' is_start='0' is_start_tow='1'/><couleur id='14' name='(bleu vert new pier)'/></wave></answer>";
	}
	
	/// <summary>
	/// Returns the document for id 5 in the spot-attribute layout, with a couleur element of id 8
	/// after its key points.
	/// </summary>
	public static string getXMLItacoatiara()
	{
		
		// longueur='47.5' equals the y of the is_start point 18822, the highest y in the list.
		// After that point y drops to 2 at the is_start_tow point 19888, rises to 9.5, and ends at
		// 0 with x 150, short of largeur='200'.
		return @"<?xml version='1.0' encoding='utf-8'?><answer error='0' dt_script='0.0246798992157'><wave id='531' name='[Community Freeride] Bodyboard Itacoatiara #20' id_utilisateur='1' largeur='200' longueur='47.5' debut_camera_y='-2' debut_camera_z='2' random='5' type_fond='1' temperature_eau='22' type_deferlement='0' popularite='1' orientation_vent='8' orientation_houle='5' maree='6' spot_id='4275' spot_name='Itacoatiara Meio' spot_ville='Niteroi' spot_region='Rio De Janeiro' spot_id_pays='30' spot_lat='-22.976' spot_lon='-43.034' spot_name_pays='Brazil' spot_code_pays='BR' id_houle='8' houle_min='4' houle_max='6' wave_length='11' nb_points='24'><key_point id='18821' x='0' y='0' h='0' hollow='0' is_start='0' is_start_tow='0'/><key_point id='19890' x='12.75' y='21.5' h='2' hollow='2' is_start='0' is_start_tow='0'/><key_point id='19891' x='31' y='16' h='3.4' hollow='4' is_start='0' is_start_tow='0'/><key_point id='19892' x='40.5' y='22.5' h='3.5' hollow='4' is_start='0' is_start_tow='0'/><key_point id='19893' x='44.25' y='27.25' h='3.6' hollow='5' is_start='0' is_start_tow='0'/><key_point id='19899' x='48' y='33.5' h='3.4' hollow='5' is_start='0' is_start_tow='0'/><key_point id='19900' x='49.5' y='33' h='3.6' hollow='5' is_start='0' is_start_tow='0'/><key_point id='19894' x='51' y='32.5' h='3.8' hollow='5' is_start='0' is_start_tow='0'/><key_point id='19895' x='58.5' y='37.5' h='3.8' hollow='5' is_start='0' is_start_tow='0'/><key_point id='19896' x='60' y='37.5' h='4' hollow='5' is_start='0' is_start_tow='0'/><key_point id='19897' x='61.5' y='37.5' h='4.2' hollow='5' is_start='0' is_start_tow='0'/><key_point id='19898' x='66.5' y='42.5' h='4.2' hollow='2' is_start='0' is_start_tow='0'/><key_point id='18822' x='71.5' y='47.5' h='4.2' hollow='2' is_start='1' is_start_tow='0'/><key_point id='19880' x='79.25' y='38' h='4.2' hollow='2' is_start='0' is_start_tow='0'/><key_point id='19881' x='83.75' y='31.5' h='4.2' hollow='2' is_start='0' is_start_tow='0'/><key_point id='19882' x='89.25' y='23.25' h='4.2' hollow='4' is_start='0' is_start_tow='0'/><key_point id='19883' x='92.75' y='22.5' h='4.2' hollow='5' is_start='0' is_start_tow='0'/><key_point id='19884' x='95' y='22.25' h='4' hollow='5' is_start='0' is_start_tow='0'/><key_point id='19885' x='97.25' y='21.75' h='3.8' hollow='5' is_start='0' is_start_tow='0'/><key_point id='19886' x='103.25' y='18.25' h='3.6' hollow='5' is_start='0' is_start_tow='0'/><key_point id='19887' x='107.5' y='12.5' h='3.5' hollow='4' is_start='0' is_start_tow='0'/><key_point id='19888' x='113.75' y='2' h='3.3' hollow='4' is_start='0' is_start_tow='1'/><key_point id='19889' x='119.5' y='9.5' h='1' hollow='2' is_start='0' is_start_tow='0'/><key_point id='18823' x='150' y='0' h='0' hollow='0' is_start='0' is_start_tow='0'/><couleur id='8' name='(vert)'/></wave></answer>";
	}
	
	/// <summary>
	/// Returns the document for id 6. Its longueur of 74.0277777778 equals the y of point 1683, and
	/// the is_start point that follows it has y 74. The tow start (point 1672) comes earlier in the
	/// list, at x 61, and the document ends with a couleur element of id 8.
	/// </summary>
	public static string getXMLPuerto()
	{		
		//v4
		return @"<?xml version='1.0' encoding='utf-8'?><answer error='0' dt_script='0.0129818916321'><wave id='81' name='Puerto Escondido - Bodyboard Freeride 09' id_utilisateur='1' largeur='250' longueur='74.0277777778' debut_camera_y='-2' debut_camera_z='2' random='5' type_fond='1' temperature_eau='29' type_deferlement='3' popularite='3' orientation_vent='1' orientation_houle='5' maree='0' spot_id='25' spot_name='Puerto Escondido' spot_ville='Puerto Escondido' spot_region='Oaxaca' spot_id_pays='138' spot_lat='15.854' spot_lon='-97.059' spot_name_pays='Mexico' spot_code_pays='MX' id_houle='5' houle_min='2' houle_max='2.5' wave_length='17' nb_points='35'><key_point id='1644' x='0' y='0' h='0' hollow='0' is_start='0' is_start_tow='0'/><key_point id='1666' x='15' y='39.0277777778' h='2.5' hollow='4' is_start='0' is_start_tow='0'/><key_point id='1668' x='28' y='40.5277777778' h='2.5' hollow='4' is_start='0' is_start_tow='0'/><key_point id='1669' x='42.5' y='41.5277777778' h='2.5' hollow='4' is_start='0' is_start_tow='0'/><key_point id='1670' x='48.4999999998' y='34.0277777778' h='2.5' hollow='4' is_start='0' is_start_tow='0'/><key_point id='1671' x='53.4999999998' y='42.0277777778' h='2.5' hollow='4' is_start='0' is_start_tow='0'/><key_point id='1672' x='60.9999999998' y='46.0277777778' h='2.5' hollow='4' is_start='0' is_start_tow='1'/><key_point id='1673' x='64.9999999998' y='48.0277777778' h='2.5' hollow='4' is_start='0' is_start_tow='0'/><key_point id='1674' x='68.9999999998' y='51.5277777778' h='2.5' hollow='4' is_start='0' is_start_tow='0'/><key_point id='1675' x='72.7222222222' y='56' h='2.5' hollow='4' is_start='0' is_start_tow='0'/><key_point id='1676' x='74.9999999998' y='56.5277777778' h='2.5' hollow='4' is_start='0' is_start_tow='0'/><key_point id='1677' x='78.4999999998' y='57.0277777778' h='2.5' hollow='4' is_start='0' is_start_tow='0'/><key_point id='1678' x='83.9722222222' y='62.5' h='2.5' hollow='4' is_start='0' is_start_tow='0'/><key_point id='1679' x='87.9999999998' y='63.5277777778' h='2.5' hollow='4' is_start='0' is_start_tow='0'/><key_point id='1680' x='90.3333333333' y='68.6944444444' h='2.5' hollow='4' is_start='0' is_start_tow='0'/><key_point id='1681' x='93' y='68.8611111111' h='2.5' hollow='4' is_start='0' is_start_tow='0'/><key_point id='1682' x='95.4999999998' y='71.0277777778' h='2.5' hollow='4' is_start='0' is_start_tow='0'/><key_point id='1683' x='100.25' y='74.0277777778' h='2.5' hollow='4' is_start='0' is_start_tow='0'/><key_point id='1645' x='104.277777778' y='74' h='2.5' hollow='4' is_start='1' is_start_tow='0'/><key_point id='1647' x='110.277777778' y='71.5' h='2.5' hollow='4' is_start='0' is_start_tow='0'/><key_point id='1659' x='115.027777778' y='67.75' h='2.5' hollow='4' is_start='0' is_start_tow='0'/><key_point id='1648' x='119.777777778' y='64' h='2.5' hollow='4' is_start='0' is_start_tow='0'/><key_point id='1649' x='123.777777778' y='65' h='2.5' hollow='4' is_start='0' is_start_tow='0'/><key_point id='1660' x='128.277777778' y='60' h='2.5' hollow='4' is_start='0' is_start_tow='0'/><key_point id='1650' x='132.777777778' y='55' h='2.2' hollow='4' is_start='0' is_start_tow='0'/><key_point id='1651' x='138.777777778' y='54.5' h='2.2' hollow='4' is_start='0' is_start_tow='0'/><key_point id='1661' x='141.777777778' y='50.5' h='2.2' hollow='4' is_start='0' is_start_tow='0'/><key_point id='1652' x='144.777777778' y='46.5' h='2' hollow='4' is_start='0' is_start_tow='0'/><key_point id='1662' x='148.527777778' y='44.5' h='2' hollow='4' is_start='0' is_start_tow='0'/><key_point id='1653' x='152.277777778' y='42.5' h='2' hollow='4' is_start='0' is_start_tow='0'/><key_point id='1658' x='157.777777778' y='37.5' h='2' hollow='4' is_start='0' is_start_tow='0'/><key_point id='1654' x='164.277777778' y='35' h='2' hollow='3' is_start='0' is_start_tow='0'/><key_point id='1663' x='171.902777778' y='37.75' h='2' hollow='3' is_start='0' is_start_tow='0'/><key_point id='1664' x='179.777777778' y='40.7222222222' h='2' hollow='3' is_start='0' is_start_tow='0'/><key_point id='1646' x='194.222222222' y='0' h='0' hollow='0' is_start='0' is_start_tow='0'/><couleur id='8' name='(vert)'/></wave></answer>";
	}
	
	/// <summary>
	/// Returns the document for id 7. The is_start_tow flag is on the first key point at x 0,
	/// is_start is on point 1547 at x 69.58, and longueur='54.5' equals the y of point 1717. A
	/// couleur element of id 28 follows the key points.
	/// </summary>
	public static string getXMLShark()
	{		
		//v4
		return @"<?xml version='1.0' encoding='utf-8'?><answer error='0' dt_script='0.00957608222961'><wave id='78' name='Shark Island - Bodyboard Freeride 09' id_utilisateur='46' largeur='300' longueur='54.5' debut_camera_y='-2' debut_camera_z='2' random='5' type_fond='2' temperature_eau='20' type_deferlement='1' popularite='3' orientation_vent='0' orientation_houle='0' maree='0' spot_id='57' spot_name='Shark island' spot_ville='Cronulla' spot_region='Sydney Area, NSW' spot_id_pays='13' spot_lat='-34.06' spot_lon='151.16' spot_name_pays='Australia' spot_code_pays='AU' id_houle='7' houle_min='3' houle_max='4' wave_length='13' nb_points='24'><key_point id='1546' x='0' y='0' h='0' hollow='0' is_start='0' is_start_tow='1'/><key_point id='1569' x='16' y='13.4972222222' h='2' hollow='2' is_start='0' is_start_tow='0'/><key_point id='1588' x='21.8689087302' y='26.3456746032' h='3.1' hollow='5' is_start='0' is_start_tow='0'/><key_point id='1589' x='22.8689087302' y='26.0456746032' h='3.1' hollow='5' is_start='0' is_start_tow='0'/><key_point id='1571' x='23.8689087302' y='27.0456746032' h='3.2' hollow='5' is_start='0' is_start_tow='0'/><key_point id='1572' x='24.8689087302' y='26.7456746032' h='3.2' hollow='5' is_start='0' is_start_tow='0'/><key_point id='1580' x='25.8689087302' y='28.3456746032' h='3.2' hollow='5' is_start='0' is_start_tow='0'/><key_point id='1581' x='26.8689087302' y='28.1384722222' h='3.2' hollow='5' is_start='0' is_start_tow='0'/><key_point id='1573' x='28.0025198413' y='29.4456746032' h='3.3' hollow='5' is_start='0' is_start_tow='0'/><key_point id='1574' x='29.0025198413' y='29.4456746032' h='3.3' hollow='5' is_start='0' is_start_tow='0'/><key_point id='1582' x='30.2025198413' y='30.2456746032' h='3.3' hollow='5' is_start='0' is_start_tow='0'/><key_point id='1583' x='31.2025198413' y='30.1456746032' h='3.3' hollow='5' is_start='0' is_start_tow='0'/><key_point id='1575' x='33.2025198413' y='30.5456746032' h='3.4' hollow='5' is_start='0' is_start_tow='0'/><key_point id='1576' x='34.2025198413' y='30.3456746032' h='3.4' hollow='5' is_start='0' is_start_tow='0'/><key_point id='1584' x='36.0025198413' y='30.9456746032' h='3.4' hollow='5' is_start='0' is_start_tow='0'/><key_point id='1585' x='37.0025198413' y='30.6456746032' h='3.4' hollow='5' is_start='0' is_start_tow='0'/><key_point id='1577' x='38.8689087302' y='30.9509722222' h='3.5' hollow='5' is_start='0' is_start_tow='0'/><key_point id='1554' x='39.8689087302' y='30.3259722222' h='3.5' hollow='2' is_start='0' is_start_tow='0'/><key_point id='1557' x='64.3266865079' y='48.6990079365' h='3' hollow='2' is_start='0' is_start_tow='0'/><key_point id='1562' x='65.3266865079' y='48.1990079365' h='3' hollow='2' is_start='0' is_start_tow='0'/><key_point id='1547' x='69.5766865079' y='50.1990079365' h='3' hollow='3' is_start='1' is_start_tow='0'/><key_point id='1716' x='77' y='52' h='3' hollow='2' is_start='0' is_start_tow='0'/><key_point id='1717' x='90.5' y='54.5' h='3' hollow='2' is_start='0' is_start_tow='0'/><key_point id='1548' x='159' y='0' h='0' hollow='0' is_start='0' is_start_tow='0'/><couleur id='28' name='(gris 1)'/></wave></answer>";
	}
	
	/// <summary>
	/// Returns the document for id 8. longueur='57' equals the y of points 1719 and 1721, and 1721
	/// also has is_start. The tow-start point 1737 at x 58 comes earlier, and a couleur element of
	/// id 6 follows.
	/// </summary>
	public static string getXMLPipe()
	{		
		//v4
		return @"<?xml version='1.0' encoding='utf-8'?><answer error='0' dt_script='0.00844407081604'><wave id='82' name='Banzai Pipeline - Bodyboard Freeride 09' id_utilisateur='1' largeur='300' longueur='57' debut_camera_y='-2' debut_camera_z='2' random='5' type_fond='3' temperature_eau='26' type_deferlement='2' popularite='3' orientation_vent='5' orientation_houle='7' maree='3' spot_id='2' spot_name='Banzai Pipeline' spot_ville='Ehukai Beach Park' spot_region='Oahu' spot_id_pays='242' spot_lat='21.667' spot_lon='-158.052' spot_name_pays='Hawaii' spot_code_pays='HI' id_houle='7' houle_min='3' houle_max='4' wave_length='13' nb_points='27'><key_point id='1718' x='0' y='0' h='0' hollow='0' is_start='0' is_start_tow='0'/><key_point id='1732' x='19' y='26' h='2.5' hollow='5' is_start='0' is_start_tow='0'/><key_point id='1735' x='32.5' y='22.5' h='2.5' hollow='4' is_start='0' is_start_tow='0'/><key_point id='1736' x='48' y='18.5' h='2.5' hollow='4' is_start='0' is_start_tow='0'/><key_point id='1737' x='58' y='19.5' h='2.5' hollow='4' is_start='0' is_start_tow='1'/><key_point id='1738' x='62.5' y='25.5' h='2.5' hollow='4' is_start='0' is_start_tow='0'/><key_point id='1739' x='67' y='33.5' h='2.7' hollow='5' is_start='0' is_start_tow='0'/><key_point id='1740' x='69' y='32.5' h='2.7' hollow='5' is_start='0' is_start_tow='0'/><key_point id='1741' x='72' y='40' h='2.8' hollow='4' is_start='0' is_start_tow='0'/><key_point id='1742' x='75' y='40' h='2.8' hollow='4' is_start='0' is_start_tow='0'/><key_point id='1743' x='80' y='45.5' h='3' hollow='5' is_start='0' is_start_tow='0'/><key_point id='1744' x='83.5' y='45.5' h='3' hollow='5' is_start='0' is_start_tow='0'/><key_point id='1733' x='87' y='50.5' h='3.2' hollow='5' is_start='0' is_start_tow='0'/><key_point id='1734' x='95' y='56.5' h='3.5' hollow='5' is_start='0' is_start_tow='0'/><key_point id='1719' x='100.5' y='57' h='3.5' hollow='5' is_start='0' is_start_tow='0'/><key_point id='1721' x='105' y='57' h='3.5' hollow='5' is_start='1' is_start_tow='0'/><key_point id='1722' x='109.5' y='54.5' h='3.5' hollow='5' is_start='0' is_start_tow='0'/><key_point id='1723' x='116' y='52.5' h='3.5' hollow='5' is_start='0' is_start_tow='0'/><key_point id='1724' x='126' y='52' h='3.5' hollow='5' is_start='0' is_start_tow='0'/><key_point id='1725' x='131' y='44.5' h='3' hollow='5' is_start='0' is_start_tow='0'/><key_point id='1726' x='135' y='45' h='3' hollow='5' is_start='0' is_start_tow='0'/><key_point id='1727' x='143.5' y='33' h='2.8' hollow='5' is_start='0' is_start_tow='0'/><key_point id='1728' x='149' y='25' h='2.8' hollow='3' is_start='0' is_start_tow='0'/><key_point id='1729' x='160' y='12.5' h='2' hollow='4' is_start='0' is_start_tow='0'/><key_point id='1730' x='173' y='21' h='2' hollow='4' is_start='0' is_start_tow='0'/><key_point id='1731' x='184.5' y='20.5' h='2' hollow='4' is_start='0' is_start_tow='0'/><key_point id='1720' x='200' y='0' h='0' hollow='0' is_start='0' is_start_tow='0'/><couleur id='6' name='(bleu)'/></wave></answer>";
	}
	
	
	/// <summary>
	/// Returns the first of the three-point test documents. The wave has random='0', and every key
	/// point has hollow='5'.
	/// </summary>
	public static string getXMLSortieMousse()
	{		
		// The points (0,0), (99.5,99.5) and (200,0) form a single peak. The apex y equals
		// longueur='99.5', and the last x equals largeur='200'. The tow flag is on the first point
		// and is_start on the apex. nb_points='3' matches the three key_point elements.
		return @"<?xml version='1.0' encoding='utf-8'?><answer error='0' dt_script='0.00561809539795'><wave id='535' name='[YRV4-TEST] Sortie Mousse' id_utilisateur='2' largeur='200' longueur='99.5' debut_camera_y='-2' debut_camera_z='2' random='0' type_fond='1' temperature_eau='14' type_deferlement='3' popularite='2' orientation_vent='8' orientation_houle='5' maree='3' spot_id='3315' spot_name='13th Beach' spot_ville='Barwon Heads' spot_region='West Queenscliff, VIC' spot_id_pays='13' spot_lat='-38.292' spot_lon='144.499' spot_name_pays='Australia' spot_code_pays='AU' id_houle='4' houle_min='1.5' houle_max='2' wave_length='23' nb_points='3'><key_point id='19949' x='0' y='0' h='0' hollow='5' is_start='0' is_start_tow='1'/><key_point id='19950' x='99.5' y='99.5' h='2' hollow='5' is_start='1' is_start_tow='0'/><key_point id='19951' x='200' y='0' h='0' hollow='5' is_start='0' is_start_tow='0'/></wave></answer>";
	}
	
	/// <summary>
	/// Returns a three-point test document whose three points all have h='3' and hollow='5'.
	/// </summary>
	public static string getXMLVagueLente()
	{		
		// Unlike the other three-point waves, the endpoints here keep h='3' rather than 0, and
		// only the middle point, at x 100 and y 150, carries lip='1'. The tow flag is on the first
		// point.
		return @"<?xml version='1.0' encoding='utf-8'?><answer error='0' dt_script='0.00577187538147'><wave id='536' name='[YRV4-TEST] Vague Lente' id_utilisateur='2' largeur='200' longueur='158.777777778' debut_camera_y='-2' debut_camera_z='2' random='0' type_fond='1' temperature_eau='14' type_deferlement='3' popularite='2' orientation_vent='8' orientation_houle='5' maree='3' spot_id='3315' spot_name='13th Beach' spot_ville='Barwon Heads' spot_region='West Queenscliff, VIC' spot_id_pays='13' spot_lat='-38.292' spot_lon='144.499' spot_name_pays='Australia' spot_code_pays='AU' id_houle='6' houle_min='2.5' houle_max='3' wave_length='38' nb_points='3'><key_point id='19952' x='0' y='0' h='3' hollow='5' is_start='0' is_start_tow='1'/><key_point id='19953' x='100' y='150' h='3' hollow='5' lip='1' is_start='1' is_start_tow='0'/><key_point id='19954' x='200' y='0' h='3' hollow='5' is_start='0' is_start_tow='0'/></wave></answer>";
	}
	
	/// <summary>
	/// Returns a three-point test document in which every key point has hollow='1' and h='2'.
	/// </summary>
	public static string getXMLPashollow()
	{		
		// The apex at (100.5,100.5) carries is_start, and its y equals longueur='100.5'. The first
		// point carries is_start_tow, and nb_points='3' matches the key-point count.
		return @"<?xml version='1.0' encoding='utf-8'?><answer error='0' dt_script='0.0056459903717'><wave id='537' name='[YRV4-Test] Pas creuse' id_utilisateur='2' largeur='200' longueur='100.5' debut_camera_y='-2' debut_camera_z='2' random='0' type_fond='1' temperature_eau='14' type_deferlement='3' popularite='2' orientation_vent='8' orientation_houle='5' maree='3' spot_id='3315' spot_name='13th Beach' spot_ville='Barwon Heads' spot_region='West Queenscliff, VIC' spot_id_pays='13' spot_lat='-38.292' spot_lon='144.499' spot_name_pays='Australia' spot_code_pays='AU' id_houle='4' houle_min='1.5' houle_max='2' wave_length='24' nb_points='3'><key_point id='19955' x='0' y='0' h='2' hollow='1' is_start='0' is_start_tow='1'/><key_point id='19956' x='100.5' y='100.5' h='2' hollow='1' is_start='1' is_start_tow='0'/><key_point id='19957' x='200' y='0' h='2' hollow='1' is_start='0' is_start_tow='0'/></wave></answer>";
	}
	
	/// <summary>
	/// Returns a three-point test document that also sets shader-style values through param
	/// elements placed before the key points.
	/// </summary>
	public static string getXMLArica()
	{		
		// The three param elements are two colors (_SkyColor and _Color) and one float
		// (_calmVSchoppy). The apex at y 109 equals longueur='109' and has lip='3.5'. The wave has
		// no couleur element.
		return @"<?xml version='1.0' encoding='utf-8'?><answer error='0' dt_script='0.00591802597046'><wave id='538' name='[YRV4-Test] Screenshot Arica' id_utilisateur='2' largeur='200' longueur='109' debut_camera_y='-2' debut_camera_z='2' random='0' type_fond='1' temperature_eau='14' type_deferlement='3' popularite='2' orientation_vent='8' orientation_houle='5' maree='3' spot_id='3315' spot_name='13th Beach' spot_ville='Barwon Heads' spot_region='West Queenscliff, VIC' spot_id_pays='13' spot_lat='-38.292' spot_lon='144.499' spot_name_pays='Australia' spot_code_pays='AU' id_houle='7' houle_min='3' houle_max='4' wave_length='26' nb_points='3'><param type='color' name='_SkyColor' value='00FF00FF' /><param type='color' name='_Color' value='FF0000FF' /><param type='float' name='_calmVSchoppy' value='1.0' /><key_point id='19958' x='0' y='0' h='0' hollow='0' is_start='0' is_start_tow='1'/><key_point id='19959' x='103.5' y='109' h='3.5' hollow='5' lip='3.5' is_start='1' is_start_tow='0'/><key_point id='19960' x='266.388888889' y='0' h='3' hollow='5' is_start='0' is_start_tow='0'/></wave></answer>";
	}
	
	
	/// <summary>
	/// Returns a three-point test document in which every point has h='5' and hollow='2'.
	/// </summary>
	public static string getXMLhollow2()
	{		
		// The apex at (102,143.5) holds is_start, and its y equals longueur='143.5'. The wave name
		// attribute holds only its bracketed tag.
		return @"<?xml version='1.0' encoding='utf-8'?><answer error='0' dt_script='0.00628399848938'><wave id='540' name='[YRV4-Test]' id_utilisateur='2' largeur='200' longueur='143.5' debut_camera_y='-2' debut_camera_z='2' random='0' type_fond='1' temperature_eau='14' type_deferlement='3' popularite='2' orientation_vent='8' orientation_houle='5' maree='3' spot_id='3315' spot_name='13th Beach' spot_ville='Barwon Heads' spot_region='West Queenscliff, VIC' spot_id_pays='13' spot_lat='-38.292' spot_lon='144.499' spot_name_pays='Australia' spot_code_pays='AU' id_houle='8' houle_min='4' houle_max='6' wave_length='34' nb_points='3'><key_point id='20002' x='0' y='0' h='5' hollow='2' is_start='0' is_start_tow='1'/><key_point id='20003' x='102' y='143.5' h='5' hollow='2' is_start='1' is_start_tow='0'/><key_point id='20004' x='200' y='0' h='5' hollow='2' is_start='0' is_start_tow='0'/></wave></answer>";
	}
	/// <summary>
	/// Returns a three-point test document with hollow='0' on every point.
	/// </summary>
	public static string getXMLhollow0()
	{		
		// h goes 1, 2, 1 from the first point through the apex at (99,104.5) to the last point.
		// The apex y equals longueur='104.5'.
		return @"<?xml version='1.0' encoding='utf-8'?><answer error='0' dt_script='0.00520610809326'><wave id='541' name='[YRV4-Test] hollow 0' id_utilisateur='2' largeur='200' longueur='104.5' debut_camera_y='-2' debut_camera_z='2' random='0' type_fond='1' temperature_eau='14' type_deferlement='3' popularite='2' orientation_vent='8' orientation_houle='5' maree='3' spot_id='3315' spot_name='13th Beach' spot_ville='Barwon Heads' spot_region='West Queenscliff, VIC' spot_id_pays='13' spot_lat='-38.292' spot_lon='144.499' spot_name_pays='Australia' spot_code_pays='AU' id_houle='4' houle_min='1.5' houle_max='2' wave_length='25' nb_points='3'><key_point id='20005' x='0' y='0' h='1' hollow='0' is_start='0' is_start_tow='1'/><key_point id='20006' x='99' y='104.5' h='2' hollow='0' is_start='1' is_start_tow='0'/><key_point id='20007' x='200' y='0' h='1' hollow='0' is_start='0' is_start_tow='0'/></wave></answer>";
	}
	
	
	/// <summary>
	/// Returns the document for id 4. Nine param elements (seven colors and two floats) come before
	/// its sixteen key points, which match nb_points='16'. longueur='105.1' equals the y of point
	/// 1948. The is_start_tow point 1951 comes after the is_start point 1945. A couleur element of
	/// id 25 closes the wave.
	/// </summary>
	public static string getXMLAileens()
	{		
		//v4
		return @"<?xml version='1.0' encoding='UTF-8'?><answer error='0' dt_script='0.00739097595215'><wave id='88' name='Aileens - Bodyboard Freeride 09' id_utilisateur='46' largeur='300' longueur='105.1' debut_camera_y='-2' debut_camera_z='2' random='5' type_fond='2' temperature_eau='13' type_deferlement='1' popularite='2' orientation_vent='2' orientation_houle='6' maree='0' spot_id='10006' spot_name='Aileens' spot_ville='Cliffs of Moher' spot_region='Clare' spot_id_pays='103' spot_lat='52.984' spot_lon='-9.431' spot_name_pays='Ireland' spot_code_pays='IE' id_houle='8' houle_min='4' houle_max='6' wave_length='25' nb_points='16'><param type='color' name='_Color' value='00302680' /><param type='color' name='_SpecColor' value='ffffff80' /><param type='color' name='_ReflectColor' value='476e68ff' /><param type='color' name='_Section1CC' value='000000ff' /><param type='color' name='_Section2CC' value='0c2723ff' /><param type='color' name='_Section3CC' value='00241fff' /><param type='color' name='_SkyColor' value='c2d1ffff' /><param type='float' name='_calmVSchoppy' value='0.75' /><param type='float' name='_FoamWhitness’' value='0.0' /><key_point id='1944' x='0' y='0' h='0' hollow='0' is_start='0' is_start_tow='0'/><key_point id='1971' x='39.9891666667' y='39.9984415584' h='2' hollow='1' is_start='0' is_start_tow='0'/><key_point id='1963' x='80.555297619' y='79.9968831169' h='4' hollow='5' is_start='0' is_start_tow='0'/><key_point id='1972' x='93.0234821427' y='86.9976623377' h='4.3' hollow='5' is_start='0' is_start_tow='0'/><key_point id='1973' x='95.1405282737' y='86.7478571429' h='4.3' hollow='5' is_start='0' is_start_tow='0'/><key_point id='1974' x='97.2575744046' y='86.4980519481' h='4.3' hollow='5' is_start='0' is_start_tow='0'/><key_point id='1975' x='105.491666667' y='89.9984415584' h='4.5' hollow='5' is_start='0' is_start_tow='0'/><key_point id='1976' x='117.95985119' y='97.9992207792' h='4.9' hollow='5' is_start='0' is_start_tow='0'/><key_point id='1977' x='120.076897321' y='97.4994155844' h='4.98' hollow='5' is_start='0' is_start_tow='0'/><key_point id='1978' x='122.193943452' y='96.9996103896' h='4.9' hollow='5' is_start='0' is_start_tow='0'/><key_point id='1945' x='130.428035714' y='100' h='5' hollow='5' is_start='1' is_start_tow='0'/><key_point id='1948' x='170.128035714' y='105.1' h='5' hollow='5' is_start='0' is_start_tow='0'/><key_point id='1949' x='190.328035714' y='99.7666666667' h='5' hollow='5' is_start='0' is_start_tow='0'/><key_point id='1951' x='211.161369048' y='90.0583333333' h='4.5' hollow='5' is_start='0' is_start_tow='1'/><key_point id='1950' x='231.994702381' y='80.35' h='4' hollow='5' is_start='0' is_start_tow='0'/><key_point id='1946' x='309.994702381' y='0' h='0' hollow='0' is_start='0' is_start_tow='0'/><couleur id='25' name='(bleu vert la nord)'/></wave></answer>";
	}
	
	
	
	/// <summary>
	/// Returns the document for id 20 in the spot-attribute layout, without a couleur element.
	/// </summary>
	public static string getXMLTrailer()
	{		
		// There are twelve key points, matching nb_points='12'. The tow flag is on the first point
		// at x 0, is_start is on point 20014 at x 139.94, and longueur equals the y of point
		// 20023, 183.583333333. The largest longueur among the spot-attribute literals comes from
		// this peak.
		return @"<?xml version='1.0' encoding='utf-8'?><answer error='0' dt_script='0.00569200515747'><wave id='543' name='[YR-V4] Trailer PLC' id_utilisateur='2' largeur='200' longueur='183.583333333' debut_camera_y='-2' debut_camera_z='2' random='0' type_fond='1' temperature_eau='14' type_deferlement='3' popularite='2' orientation_vent='8' orientation_houle='5' maree='3' spot_id='3315' spot_name='13th Beach' spot_ville='Barwon Heads' spot_region='West Queenscliff, VIC' spot_id_pays='13' spot_lat='-38.292' spot_lon='144.499' spot_name_pays='Australia' spot_code_pays='AU' id_houle='7' houle_min='3' houle_max='4' wave_length='44' nb_points='12'><key_point id='20011' x='0' y='0' h='0' hollow='0' is_start='0' is_start_tow='1'/><key_point id='20021' x='99.9444444444' y='170.583333333' h='3' hollow='0' is_start='0' is_start_tow='0'/><key_point id='20022' x='119.944444444' y='180.583333333' h='3.5' hollow='3' is_start='0' is_start_tow='0'/><key_point id='20023' x='129.944444444' y='183.583333333' h='4' hollow='5' is_start='0' is_start_tow='0'/><key_point id='20014' x='139.944444444' y='180.583333333' h='4' hollow='5' is_start='1' is_start_tow='0'/><key_point id='20024' x='148.611111111' y='174.25' h='4' hollow='5' is_start='0' is_start_tow='0'/><key_point id='20025' x='149.611111111' y='174.916666667' h='3.9' hollow='5' is_start='0' is_start_tow='0'/><key_point id='20026' x='158.944444444' y='167.916666667' h='3.9' hollow='5' is_start='0' is_start_tow='0'/><key_point id='20027' x='159.944444444' y='167.916666667' h='3.8' hollow='5' is_start='0' is_start_tow='0'/><key_point id='20028' x='169.277777778' y='160.583333333' h='3.7' hollow='5' is_start='0' is_start_tow='0'/><key_point id='20029' x='205.277777778' y='155.583333333' h='3' hollow='5' is_start='0' is_start_tow='0'/><key_point id='20013' x='309.611111111' y='0' h='0' hollow='0' is_start='0' is_start_tow='0'/></wave></answer>";
	}
	
	
	/// <summary>
	/// Returns the document for id 2. Nine param elements come before the key points, and a couleur
	/// element of id 13 comes after them.
	/// </summary>
	public static string getXMLElGringo()
	{		
	// longueur='60' equals the y of point 2130, which also carries is_start. The tow flag is on
	// point 2131 further along, at x 146.5. The answer and wave use encoding='UTF-8', written in
	// upper case, as getXMLAileens and getXMLLaPiste also do.
	return @"<?xml version='1.0' encoding='UTF-8'?><answer error='0' dt_script='0.00796103477478'><wave id='94' name='El Gringo - Bodyboard Freeride 09' id_utilisateur='46' largeur='200' longueur='60' debut_camera_y='-2' debut_camera_z='2' random='5' type_fond='2' temperature_eau='18' type_deferlement='0' popularite='1' orientation_vent='1' orientation_houle='5' maree='1' spot_id='4182' spot_name='El Gringo' spot_ville='Arica' spot_region='Tarapaca' spot_id_pays='43' spot_lat='-18.482' spot_lon='-70.334' spot_name_pays='Chile' spot_code_pays='CL' id_houle='7' houle_min='3' houle_max='4' wave_length='14' nb_points='32'><param type='color' name='_Color' value='404c4b80' /><param type='color' name='_SpecColor' value='ffffff80' /><param type='color' name='_ReflectColor' value='48524cff' /><param type='color' name='_Section1CC' value='121415ff' /><param type='color' name='_Section2CC' value='425251ff' /><param type='color' name='_Section3CC' value='272c2bff' /><param type='color' name='_SkyColor' value='b1c9e6ff' /><param type='float' name='_calmVSchoppy' value='0.30' /><param type='float' name='_FoamWhitness’' value='0.0' /><key_point id='1997' x='0' y='0' h='0' hollow='0' is_start='0' is_start_tow='0'/><key_point id='1998' x='14.5' y='32.5' h='2.3' hollow='3' is_start='0' is_start_tow='0'/><key_point id='2119' x='22' y='27.5' h='2.3' hollow='3' is_start='0' is_start_tow='0'/><key_point id='2120' x='29.5' y='33' h='2.3' hollow='3' is_start='0' is_start_tow='0'/><key_point id='2121' x='34.5' y='26' h='2.3' hollow='3' is_start='0' is_start_tow='0'/><key_point id='2141' x='42.75' y='26.25' h='2.3' hollow='3' is_start='0' is_start_tow='0'/><key_point id='2122' x='51' y='26.5' h='2.5' hollow='3' is_start='0' is_start_tow='0'/><key_point id='2142' x='55.25' y='32.75' h='2.5' hollow='3' is_start='0' is_start_tow='0'/><key_point id='2123' x='59.5' y='39' h='3' hollow='5' is_start='0' is_start_tow='0'/><key_point id='2124' x='63.5' y='38.5' h='3' hollow='4' is_start='0' is_start_tow='0'/><key_point id='2125' x='70' y='43' h='3' hollow='4' is_start='0' is_start_tow='0'/><key_point id='2126' x='73.5' y='44.5' h='3' hollow='5' is_start='0' is_start_tow='0'/><key_point id='2127' x='79' y='50.5' h='3' hollow='5' is_start='0' is_start_tow='0'/><key_point id='2128' x='84' y='50.5' h='3' hollow='4' is_start='0' is_start_tow='0'/><key_point id='2143' x='88' y='55' h='3' hollow='4' is_start='0' is_start_tow='0'/><key_point id='2129' x='92' y='59.5' h='3.3' hollow='5' is_start='0' is_start_tow='0'/><key_point id='2130' x='100' y='60' h='3.3' hollow='5' is_start='1' is_start_tow='0'/><key_point id='2132' x='106.5' y='57.5' h='3.3' hollow='5' is_start='0' is_start_tow='0'/><key_point id='2133' x='111' y='51.5' h='3.2' hollow='5' is_start='0' is_start_tow='0'/><key_point id='2134' x='115.5' y='53' h='3' hollow='5' is_start='0' is_start_tow='0'/><key_point id='2139' x='119.5' y='51' h='3' hollow='5' is_start='0' is_start_tow='0'/><key_point id='2135' x='124.5' y='45' h='3' hollow='4' is_start='0' is_start_tow='0'/><key_point id='2144' x='127.25' y='41.5' h='3' hollow='4' is_start='0' is_start_tow='0'/><key_point id='2136' x='130' y='38' h='3' hollow='3' is_start='0' is_start_tow='0'/><key_point id='2145' x='133' y='33.75' h='3' hollow='3' is_start='0' is_start_tow='0'/><key_point id='2137' x='136' y='29.5' h='2.8' hollow='4' is_start='0' is_start_tow='0'/><key_point id='2146' x='141.25' y='24.75' h='2.8' hollow='4' is_start='0' is_start_tow='0'/><key_point id='2131' x='146.5' y='20' h='1.7' hollow='4' is_start='0' is_start_tow='1'/><key_point id='2147' x='154.25' y='24.75' h='1.7' hollow='4' is_start='0' is_start_tow='0'/><key_point id='2138' x='162' y='29.5' h='1.7' hollow='4' is_start='0' is_start_tow='0'/><key_point id='2140' x='176.5' y='29.5' h='1.7' hollow='4' is_start='0' is_start_tow='0'/><key_point id='1999' x='190' y='0' h='0' hollow='0' is_start='0' is_start_tow='0'/><couleur id='13' name='(gris vert arica)'/></wave></answer>";
	}
	
	/// <summary>
	/// Returns the document for id 1. It has largeur='306', nine param elements before the key
	/// points and a couleur element of id 6 after them.
	/// </summary>
	public static string getXMLLaPiste()
	{		
		// longueur='119.216666667' equals the y of point 17570, which carries is_start. After that
		// point, h steps down to 0 at point 18194 before the final point at x 236.69. The tow flag
		// is on point 18193, the one just before it.
		return @"<?xml version='1.0' encoding='UTF-8'?><answer error='0' dt_script='0.00799489021301'><wave id='473' name='French Touch La Piste' id_utilisateur='2' largeur='306' longueur='119.216666667' debut_camera_y='-2' debut_camera_z='2' random='5' type_fond='1' temperature_eau='17' type_deferlement='3' popularite='2' orientation_vent='1' orientation_houle='6' maree='3' spot_id='82' spot_name='La Piste' spot_ville='Capbreton' spot_region='Landes' spot_id_pays='73' spot_lat='43.642' spot_lon='-1.449' spot_name_pays='France' spot_code_pays='FR' id_houle='5' houle_min='2' houle_max='2.5' wave_length='28' nb_points='32'><param type='color' name='_Color' value='26414580' /><param type='color' name='_SpecColor' value='ffffff80' /><param type='color' name='_ReflectColor' value='52877aff' /><param type='color' name='_Section1CC' value='243335ff' /><param type='color' name='_Section2CC' value='528578ff' /><param type='color' name='_Section3CC' value='528478ff' /><param type='color' name='_SkyColor' value='8eb9d3ff' /><param type='float' name='_calmVSchoppy' value='0.4' /><param type='float' name='_FoamWhitness’' value='0.0' /><key_point id='17569' x='0' y='0' h='0' hollow='0' is_start='0' is_start_tow='0'/><key_point id='18195' x='74.0277777778' y='75.4166666667' h='0.5' hollow='2' is_start='0' is_start_tow='0'/><key_point id='18196' x='93.1944444444' y='60.9166666667' h='1' hollow='4' is_start='0' is_start_tow='0'/><key_point id='18197' x='98.0277777778' y='67.4166666667' h='1' hollow='4' is_start='0' is_start_tow='0'/><key_point id='18198' x='99.1944444444' y='67.4166666667' h='1.1' hollow='4' is_start='0' is_start_tow='0'/><key_point id='18199' x='103.361111111' y='72.0833333333' h='1.1' hollow='4' is_start='0' is_start_tow='0'/><key_point id='18200' x='104.527777778' y='72.0833333333' h='1.3' hollow='4' is_start='0' is_start_tow='0'/><key_point id='18201' x='109.361111111' y='77.0833333333' h='1.3' hollow='4' is_start='0' is_start_tow='0'/><key_point id='18202' x='110.361111111' y='77.0833333333' h='1.4' hollow='4' is_start='0' is_start_tow='0'/><key_point id='18203' x='115.694444444' y='84.5833333333' h='1.4' hollow='4' is_start='0' is_start_tow='0'/><key_point id='18204' x='116.694444444' y='84.5833333333' h='1.5' hollow='4' is_start='0' is_start_tow='0'/><key_point id='18205' x='122.194444444' y='89.0833333333' h='1.5' hollow='4' is_start='0' is_start_tow='0'/><key_point id='18206' x='123.361111111' y='89.0833333333' h='1.7' hollow='4' is_start='0' is_start_tow='0'/><key_point id='18207' x='128.027777778' y='94.0833333333' h='1.7' hollow='4' is_start='0' is_start_tow='0'/><key_point id='18208' x='129.361111111' y='94.0833333333' h='1.8' hollow='4' is_start='0' is_start_tow='0'/><key_point id='18209' x='135.652777778' y='102.791666667' h='1.8' hollow='4' is_start='0' is_start_tow='0'/><key_point id='18210' x='136.652777778' y='102.791666667' h='1.9' hollow='4' is_start='0' is_start_tow='0'/><key_point id='18211' x='143.277777778' y='108.666666667' h='1.9' hollow='4' is_start='0' is_start_tow='0'/><key_point id='18212' x='144.902777778' y='108.666666667' h='2.1' hollow='4' is_start='0' is_start_tow='0'/><key_point id='18213' x='151.827777778' y='114.216666667' h='2.2' hollow='4' is_start='0' is_start_tow='0'/><key_point id='18214' x='152.827777778' y='114.216666667' h='2.3' hollow='4' is_start='0' is_start_tow='0'/><key_point id='17570' x='160.327777778' y='119.216666667' h='2.5' hollow='4' is_start='1' is_start_tow='0'/><key_point id='18186' x='169.694444444' y='113.666666667' h='2.3' hollow='4' is_start='0' is_start_tow='0'/><key_point id='18187' x='170.694444444' y='113.666666667' h='2.1' hollow='4' is_start='0' is_start_tow='0'/><key_point id='18188' x='178.694444444' y='107.666666667' h='2' hollow='4' is_start='0' is_start_tow='0'/><key_point id='18189' x='180.027777778' y='107.616666667' h='1.8' hollow='4' is_start='0' is_start_tow='0'/><key_point id='18190' x='188.194444444' y='101.166666667' h='1.7' hollow='4' is_start='0' is_start_tow='0'/><key_point id='18191' x='189.194444444' y='101.166666667' h='1.5' hollow='4' is_start='0' is_start_tow='0'/><key_point id='18192' x='193.927777778' y='94.8166666667' h='1.3' hollow='4' is_start='0' is_start_tow='0'/><key_point id='18193' x='198.127777778' y='87.6166666667' h='1' hollow='2' is_start='0' is_start_tow='1'/><key_point id='18194' x='205.127777778' y='75.1166666667' h='0' hollow='0' is_start='0' is_start_tow='0'/><key_point id='17571' x='236.694444444' y='0' h='0' hollow='0' is_start='0' is_start_tow='0'/><couleur id='6' name='(bleu)'/></wave></answer>";
	}
	
	
	
	/// <summary>
	/// Returns the document for id 19 in the import layout. The answer root has no attributes, and
	/// the wave carries only id, name, random and id_color, so it has none of the largeur, longueur
	/// or spot attributes found in most other literals.
	/// </summary>
	public static string getXMLSafi()
	{		
		// None of the key points has its own id; each repeats id_model='2', which equals the wave
		// id. is_start is on the point at x 200.59 and is_start_tow further on at x 260.63. There
		// is no couleur or color element.
		return @"<?xml version='1.0' encoding='utf-8'?><answer><wave id='2' name='Import V3 - Safi - Surf Freeride 09' random='5' id_color='1'><key_point id_model='2' x='0' y='0' h='0' hollow='0' is_start='0' is_start_tow='0'/><key_point id_model='2' x='51' y='20' h='1.5' hollow='3' is_start='0' is_start_tow='0'/><key_point id_model='2' x='75.8586793762' y='19.9389335228' h='1.7' hollow='4' is_start='0' is_start_tow='0'/><key_point id_model='2' x='82.7173587523' y='30.3778670456' h='1.8' hollow='5' is_start='0' is_start_tow='0'/><key_point id_model='2' x='86.6466984404' y='31.8473338071' h='1.8' hollow='5' is_start='0' is_start_tow='0'/><key_point id_model='2' x='90.5760381285' y='31.3168005685' h='1.8' hollow='5' is_start='0' is_start_tow='0'/><key_point id_model='2' x='100.434717505' y='35.2557340913' h='1.9' hollow='4' is_start='0' is_start_tow='0'/><key_point id_model='2' x='105.372217505' y='40.5057340913' h='1.9' hollow='4' is_start='0' is_start_tow='0'/><key_point id_model='2' x='107.840967505' y='40.1307340913' h='1.9' hollow='4' is_start='0' is_start_tow='0'/><key_point id_model='2' x='110.309717505' y='39.7557340913' h='1.9' hollow='4' is_start='0' is_start_tow='0'/><key_point id_model='2' x='115.247217505' y='43.0057340913' h='1.9' hollow='4' is_start='0' is_start_tow='0'/><key_point id_model='2' x='120.184717505' y='47.2557340913' h='2' hollow='4' is_start='0' is_start_tow='0'/><key_point id_model='2' x='124.059717505' y='53.7557340913' h='2' hollow='3' is_start='0' is_start_tow='0'/><key_point id_model='2' x='131.934717505' y='61.2557340913' h='2.1' hollow='5' is_start='0' is_start_tow='0'/><key_point id_model='2' x='134.239947136' y='60.6279806821' h='2.1' hollow='5' is_start='0' is_start_tow='0'/><key_point id_model='2' x='136.545176767' y='60.0002272728' h='2.1' hollow='5' is_start='0' is_start_tow='0'/><key_point id_model='2' x='149.556470959' y='70.0002840909' h='2.2' hollow='4' is_start='0' is_start_tow='0'/><key_point id_model='2' x='154.562118055' y='75.0003125' h='2.3' hollow='3' is_start='0' is_start_tow='0'/><key_point id_model='2' x='158.567765151' y='80.0003409091' h='2.3' hollow='2' is_start='0' is_start_tow='0'/><key_point id_model='2' x='165.070588699' y='85.5003551137' h='2.4' hollow='5' is_start='0' is_start_tow='0'/><key_point id_model='2' x='167.322000473' y='85.2503622159' h='2.4' hollow='5' is_start='0' is_start_tow='0'/><key_point id_model='2' x='169.573412247' y='85.0003693182' h='2.4' hollow='5' is_start='0' is_start_tow='0'/><key_point id_model='2' x='178.579059343' y='90.0003977273' h='2.4' hollow='4' is_start='0' is_start_tow='0'/><key_point id_model='2' x='185.581882891' y='97.5004119319' h='2.5' hollow='5' is_start='0' is_start_tow='0'/><key_point id_model='2' x='188.083294665' y='97.2504190341' h='2.5' hollow='5' is_start='0' is_start_tow='0'/><key_point id_model='2' x='190.584706439' y='97.0004261364' h='2.5' hollow='5' is_start='0' is_start_tow='0'/><key_point id_model='2' x='200.590353535' y='100.000454546' h='2.5' hollow='5' is_start='1' is_start_tow='0'/><key_point id_model='2' x='210.590353535' y='103.000454546' h='2.5' hollow='5' is_start='0' is_start_tow='0'/><key_point id_model='2' x='220.493050838' y='99.9987896469' h='2.5' hollow='5' is_start='0' is_start_tow='0'/><key_point id_model='2' x='240.540669886' y='89.9987896469' h='1.5' hollow='3' is_start='0' is_start_tow='0'/><key_point id_model='2' x='260.627724637' y='67.4990922352' h='1.125' hollow='2' is_start='0' is_start_tow='1'/><key_point id_model='2' x='280.714779388' y='44.9993948234' h='0.75' hollow='0' is_start='0' is_start_tow='0'/><key_point id_model='2' x='320.888888889' y='0' h='0' hollow='0' is_start='0' is_start_tow='0'/></wave></answer>";
	}
	
	/// <summary>
	/// Returns the document for id 21 in the same import layout as getXMLSafi, with random='1' and
	/// id_color='6' on the wave.
	/// </summary>
	public static string getXMLTuto()
	{		
		// Each key point has an id from 458 to 493 and repeats id_model='28', which matches the
		// wave id. The tow flag is on the first point. is_start is on point 475 at y 86, just
		// before the highest y of 87 at point 477.
		return @"<?xml version='1.0' encoding='utf-8'?><answer><wave id='28' name='Import V3 - YR IV - Tuto Wave 3' random='1' id_color='6'><key_point id='458' id_model='28' x='0' y='0' h='0' hollow='0' is_start='0' is_start_tow='1'/><key_point id='459' id_model='28' x='12.5' y='12' h='1.6' hollow='2' is_start='0' is_start_tow='0'/><key_point id='460' id_model='28' x='32.5' y='12' h='2.1' hollow='4' is_start='0' is_start_tow='0'/><key_point id='461' id_model='28' x='37.5' y='17' h='2.1' hollow='4' is_start='0' is_start_tow='0'/><key_point id='462' id_model='28' x='42.5' y='22' h='2.1' hollow='4' is_start='0' is_start_tow='0'/><key_point id='463' id_model='28' x='50' y='27' h='2.1' hollow='4' is_start='0' is_start_tow='0'/><key_point id='464' id_model='28' x='57.5' y='32' h='2.1' hollow='4' is_start='0' is_start_tow='0'/><key_point id='465' id_model='28' x='62.5' y='37' h='2.1' hollow='4' is_start='0' is_start_tow='0'/><key_point id='466' id_model='28' x='67.5' y='47' h='2.1' hollow='4' is_start='0' is_start_tow='0'/><key_point id='467' id_model='28' x='72.5' y='52' h='2.1' hollow='4' is_start='0' is_start_tow='0'/><key_point id='468' id_model='28' x='77.5' y='57' h='2.1' hollow='4' is_start='0' is_start_tow='0'/><key_point id='469' id_model='28' x='79' y='56.5' h='2.3' hollow='4' is_start='0' is_start_tow='0'/><key_point id='470' id_model='28' x='80.5' y='56' h='2.5' hollow='4' is_start='0' is_start_tow='0'/><key_point id='471' id_model='28' x='85.5' y='61' h='2.5' hollow='4' is_start='0' is_start_tow='0'/><key_point id='472' id_model='28' x='90.5' y='66' h='2.5' hollow='4' is_start='0' is_start_tow='0'/><key_point id='473' id_model='28' x='95.5' y='76' h='2.5' hollow='4' is_start='0' is_start_tow='0'/><key_point id='474' id_model='28' x='100.5' y='81' h='2.5' hollow='4' is_start='0' is_start_tow='0'/><key_point id='475' id_model='28' x='105.5' y='86' h='2.5' hollow='4' is_start='1' is_start_tow='0'/><key_point id='476' id_model='28' x='107' y='86.5' h='2.3' hollow='4' is_start='0' is_start_tow='0'/><key_point id='477' id_model='28' x='108.5' y='87' h='2.1' hollow='4' is_start='0' is_start_tow='0'/><key_point id='478' id_model='28' x='113.5' y='82' h='2.1' hollow='4' is_start='0' is_start_tow='0'/><key_point id='479' id_model='28' x='118.5' y='77' h='2.1' hollow='4' is_start='0' is_start_tow='0'/><key_point id='480' id_model='28' x='123.5' y='72' h='2.1' hollow='4' is_start='0' is_start_tow='0'/><key_point id='481' id_model='28' x='128.5' y='62' h='2.1' hollow='4' is_start='0' is_start_tow='0'/><key_point id='482' id_model='28' x='133.5' y='57' h='2.1' hollow='4' is_start='0' is_start_tow='0'/><key_point id='483' id_model='28' x='138.5' y='52' h='2.1' hollow='4' is_start='0' is_start_tow='0'/><key_point id='484' id_model='28' x='140.5' y='53' h='1.9' hollow='4' is_start='0' is_start_tow='0'/><key_point id='485' id_model='28' x='145.5' y='48' h='1.9' hollow='4' is_start='0' is_start_tow='0'/><key_point id='486' id_model='28' x='146.5' y='48' h='1.8' hollow='4' is_start='0' is_start_tow='0'/><key_point id='487' id_model='28' x='151.5' y='43' h='1.8' hollow='4' is_start='0' is_start_tow='0'/><key_point id='488' id_model='28' x='156.5' y='38' h='1.8' hollow='4' is_start='0' is_start_tow='0'/><key_point id='489' id_model='28' x='161.5' y='28' h='1.8' hollow='4' is_start='0' is_start_tow='0'/><key_point id='490' id_model='28' x='166.5' y='18' h='1.8' hollow='4' is_start='0' is_start_tow='0'/><key_point id='491' id_model='28' x='171.5' y='13' h='1.8' hollow='4' is_start='0' is_start_tow='0'/><key_point id='492' id_model='28' x='191.5' y='23' h='1.3' hollow='2' is_start='0' is_start_tow='0'/><key_point id='493' id_model='28' x='205' y='0' h='0' hollow='0' is_start='0' is_start_tow='0'/></wave></answer>";
	}
	
	
	
	
	
	
	// #####################################################################
	
	//local tuto
	public static string getXMLSealBeach()
	{
		// This literal is a regular C# string rather than a verbatim one. Because it holds no
		// backslashes or double quotes, its content is the same either way. Every key point has a
		// lip attribute, and point 1675 carries both is_start and is_start_tow. The color element
		// after the wave has id 42, matching id_color='42', and holds nine param entries.
		return "<?xml version='1.0' encoding='utf-8'?><answer action_error='0' error='0' dt_script='0.15' current_date='2011-10-22 08:57:40'><wave id='62' name='Seal Beach' id_spot='70' swell_size='2.5' rate='7' id_color='42' random='5'><key_point id='1674' id_model='62' x='0' y='0' h='0' hollow='0' lip='1' is_start='0' is_start_tow='0'/><key_point id='1677' id_model='62' x='31.166666666667' y='14.6666666666667' h='0.5' hollow='2' lip='1' is_start='0' is_start_tow='0'/><key_point id='1678' id_model='62' x='35.166666666667' y='5.16666666666667' h='1.6' hollow='4' lip='1' is_start='0' is_start_tow='0'/><key_point id='1679' id_model='62' x='39.5' y='10.6666666666667' h='1.7' hollow='4' lip='1' is_start='0' is_start_tow='0'/><key_point id='1680' id_model='62' x='42.333333333333' y='16.3333333333333' h='1.8' hollow='4' lip='1' is_start='0' is_start_tow='0'/><key_point id='1681' id_model='62' x='48.833333333333' y='21.3333333333333' h='2.2' hollow='4' lip='2' is_start='0' is_start_tow='0'/><key_point id='1683' id_model='62' x='55.333333333333' y='26.1666666666667' h='2.2' hollow='4' lip='2.5' is_start='0' is_start_tow='0'/><key_point id='1684' id_model='62' x='56.833333333333' y='26.1666666666667' h='2.4' hollow='4' lip='2' is_start='0' is_start_tow='0'/><key_point id='1675' id_model='62' x='58' y='25.5' h='2.5' hollow='4' lip='2' is_start='1' is_start_tow='1'/><key_point id='1685' id_model='62' x='64.833333333333' y='19.8333333333333' h='2.5' hollow='4' lip='2' is_start='0' is_start_tow='0'/><key_point id='1686' id_model='62' x='66' y='20.6666666666667' h='2.3' hollow='4' lip='2' is_start='0' is_start_tow='0'/><key_point id='1687' id_model='62' x='67.333333333333' y='20.3333333333333' h='2.1' hollow='4' lip='2' is_start='0' is_start_tow='0'/><key_point id='1688' id_model='62' x='73.333333333333' y='15.3333333333333' h='2' hollow='4' lip='2' is_start='0' is_start_tow='0'/><key_point id='1689' id_model='62' x='77.833333333333' y='10.5' h='1.8' hollow='4' lip='1' is_start='0' is_start_tow='0'/><key_point id='1690' id_model='62' x='80.666666666667' y='5.83333333333333' h='1.7' hollow='3' lip='1' is_start='0' is_start_tow='0'/><key_point id='1691' id_model='62' x='103.83333333333' y='6.1666666666667' h='1.2' hollow='2' lip='2' is_start='0' is_start_tow='0'/><key_point id='1676' id_model='62' x='111.83333333333' y='0' h='0' hollow='0' lip='1' is_start='0' is_start_tow='0'/></wave><color id='42' name='OrangeCounty/NewportPoint - GrayLightGreenTop'><param type='float' name='_calmVSchoppy' value='0.2'/><param type='color' name='_Color' value='3e4340ff'/><param type='float' name='_FoamWhitness' value='0.0'/><param type='color' name='_ReflectColor' value='98988cff'/><param type='color' name='_Section1CC' value='83a0c820'/><param type='color' name='_Section2CC' value='80a8a620'/><param type='color' name='_Section3CC' value='81a98540'/><param type='color' name='_SkyColor' value='65afffff'/><param type='color' name='_SpecColor' value='111111ff'/></color></answer>";
	}
	
	
	/// <summary>
	/// Returns the document for id 23 in the layout where a color element sits next to the wave
	/// inside answer.
	/// </summary>
	public static string getXMLHua()
	{
		
		// id_model='78' on every key point matches the wave id, and every point has lip='1'. Point
		// 2158 carries both start flags and has the largest y, 75.95. The color element's id 32
		// equals the wave's id_color and holds nine params.
		return "<?xml version='1.0' encoding='utf-8'?><answer action_error='0' error='0' dt_script='0.12' current_date='2011-10-22 16:46:55'><wave id='78' name='Huayaco' id_spot='87' swell_size='2.5' rate='5' id_color='32' random='5'><key_point id='2157' id_model='78' x='0' y='0' h='0' hollow='0' lip='1' is_start='0' is_start_tow='0'/><key_point id='2175' id_model='78' x='36.333333333333' y='65.45' h='1.5' hollow='4' lip='1' is_start='0' is_start_tow='0'/><key_point id='2176' id_model='78' x='52.583333333333' y='61.45' h='1.9' hollow='4' lip='1' is_start='0' is_start_tow='0'/><key_point id='2177' id_model='78' x='56.083333333333' y='68.2' h='2.1' hollow='4' lip='1' is_start='0' is_start_tow='0'/><key_point id='2178' id_model='78' x='60.333333333333' y='72.7' h='2.3' hollow='4' lip='1' is_start='0' is_start_tow='0'/><key_point id='2158' id_model='78' x='66.083333333333' y='75.95' h='2.5' hollow='3' lip='1' is_start='1' is_start_tow='1'/><key_point id='2179' id_model='78' x='68.333333333333' y='74.575' h='2.5' hollow='3' lip='1' is_start='0' is_start_tow='0'/><key_point id='2160' id_model='78' x='70.583333333333' y='73.2' h='2.4' hollow='3' lip='1' is_start='0' is_start_tow='0'/><key_point id='2161' id_model='78' x='74.583333333333' y='70.7' h='2.3' hollow='4' lip='1' is_start='0' is_start_tow='0'/><key_point id='2162' id_model='78' x='79.333333333333' y='67.7' h='2.3' hollow='4' lip='1' is_start='0' is_start_tow='0'/><key_point id='2163' id_model='78' x='80.333333333333' y='67.7' h='2.2' hollow='4' lip='1' is_start='0' is_start_tow='0'/><key_point id='2164' id_model='78' x='86.583333333333' y='62.2' h='2.2' hollow='4' lip='1' is_start='0' is_start_tow='0'/><key_point id='2165' id_model='78' x='87.583333333333' y='62.2' h='2.1' hollow='4' lip='1' is_start='0' is_start_tow='0'/><key_point id='2166' id_model='78' x='94.333333333333' y='55.2' h='2' hollow='4' lip='1' is_start='0' is_start_tow='0'/><key_point id='2167' id_model='78' x='98.333333333333' y='50.45' h='1.9' hollow='2' lip='1' is_start='0' is_start_tow='0'/><key_point id='2168' id_model='78' x='103.08333333333' y='42.7' h='1.9' hollow='2' lip='1' is_start='0' is_start_tow='0'/><key_point id='2169' id_model='78' x='104.08333333333' y='42.7' h='1.8' hollow='2' lip='1' is_start='0' is_start_tow='0'/><key_point id='2170' id_model='78' x='107.83333333333' y='37.7' h='1.7' hollow='2' lip='1' is_start='0' is_start_tow='0'/><key_point id='2171' id_model='78' x='110.33333333333' y='34.95' h='1.7' hollow='4' lip='1' is_start='0' is_start_tow='0'/><key_point id='2172' id_model='78' x='116.33333333333' y='29.45' h='1.6' hollow='4' lip='1' is_start='0' is_start_tow='0'/><key_point id='2173' id_model='78' x='122.58333333333' y='24.2' h='1.5' hollow='4' lip='1' is_start='0' is_start_tow='0'/><key_point id='2174' id_model='78' x='134.83333333333' y='29.45' h='1.2' hollow='4' lip='1' is_start='0' is_start_tow='0'/><key_point id='2159' id_model='78' x='157.58333333333' y='0' h='0' hollow='0' lip='1' is_start='0' is_start_tow='0'/></wave><color id='32' name='GoldCoast/Kirra - DarkGreenBlueTouch'><param type='float' name='_calmVSchoppy' value='0.2'/><param type='color' name='_Color' value='1f3d2fff'/><param type='float' name='_FoamWhitness' value='0.0'/><param type='color' name='_ReflectColor' value='ffffffff'/><param type='color' name='_Section1CC' value='ffffff20'/><param type='color' name='_Section2CC' value='00000000'/><param type='color' name='_Section3CC' value='00403240'/><param type='color' name='_SkyColor' value='65afffff'/><param type='color' name='_SpecColor' value='111111ff'/></color></answer>";
	}
	
	/// <summary>
	/// Returns the document for id 24, in the same layout as getXMLSealBeach and getXMLHua.
	/// </summary>
	public static string getXMLCacimba()
	{
		// Point 3082 carries both is_start and is_start_tow at y 132.97, while point 3086 just
		// before it is higher, at y 134.77. Every point has lip='1', and the color element's id 27
		// matches id_color='27'.
		return "<?xml version='1.0' encoding='utf-8'?><answer action_error='0' error='0' dt_script='0.19' current_date='2011-10-24 14:42:28'><wave id='96' name='Cacimba do Padre' id_spot='89' swell_size='2.5' rate='7' id_color='27' random='5'><key_point id='3081' id_model='96' x='0' y='0' h='0' hollow='0' lip='1' is_start='0' is_start_tow='0'/><key_point id='3084' id_model='96' x='33.5' y='117.44999999999996' h='1.5' hollow='0' lip='1' is_start='0' is_start_tow='0'/><key_point id='3085' id_model='96' x='45.266666666667' y='131.9666666666666' h='2' hollow='3' lip='1' is_start='0' is_start_tow='0'/><key_point id='3086' id_model='96' x='55.066666666667' y='134.7666666666666' h='2.5' hollow='5' lip='1' is_start='0' is_start_tow='0'/><key_point id='3082' id_model='96' x='65.266666666667' y='132.9666666666666' h='2.5' hollow='5' lip='1' is_start='1' is_start_tow='1'/><key_point id='3087' id_model='96' x='73.416666666667' y='128.6166666666666' h='2.5' hollow='5' lip='1' is_start='0' is_start_tow='0'/><key_point id='3088' id_model='96' x='75.416666666667' y='128.6166666666666' h='2.3' hollow='5' lip='1' is_start='0' is_start_tow='0'/><key_point id='3089' id_model='96' x='82.933333333333' y='121.69999999999993' h='2.3' hollow='5' lip='1' is_start='0' is_start_tow='0'/><key_point id='3090' id_model='96' x='84.6' y='121.69999999999993' h='2.1999999999999997' hollow='5' lip='1' is_start='0' is_start_tow='0'/><key_point id='3091' id_model='96' x='93.066666666667' y='113.5666666666666' h='2.1999999999999997' hollow='5' lip='1' is_start='0' is_start_tow='0'/><key_point id='3092' id_model='96' x='94.433333333333' y='114.03333333333326' h='2' hollow='5' lip='1' is_start='0' is_start_tow='0'/><key_point id='3100' id_model='96' x='95.766666666667' y='114.03333333333326' h='2' hollow='5' lip='1' is_start='0' is_start_tow='0'/><key_point id='3093' id_model='96' x='104.46666666667' y='104.7666666666666' h='2' hollow='5' lip='1' is_start='0' is_start_tow='0'/><key_point id='3094' id_model='96' x='105.86666666667' y='105.5666666666666' h='1.8999999999999997' hollow='5' lip='1' is_start='0' is_start_tow='0'/><key_point id='3095' id_model='96' x='113.66666666667' y='97.1666666666666' h='1.8999999999999997' hollow='4' lip='1' is_start='0' is_start_tow='0'/><key_point id='3096' id_model='96' x='114.86666666667' y='97.3666666666666' h='1.6999999999999995' hollow='4' lip='1' is_start='0' is_start_tow='0'/><key_point id='3097' id_model='96' x='121.46666666667' y='89.56666666666658' h='1.6999999999999995' hollow='4' lip='1' is_start='0' is_start_tow='0'/><key_point id='3098' id_model='96' x='123.46666666667' y='84.56666666666658' h='1.6999999999999995' hollow='4' lip='1' is_start='0' is_start_tow='0'/><key_point id='3099' id_model='96' x='137.86666666667' y='95.96666666666658' h='1' hollow='4' lip='1' is_start='0' is_start_tow='0'/><key_point id='3083' id_model='96' x='191.83333333333' y='0' h='0' hollow='0' lip='1' is_start='0' is_start_tow='0'/></wave><color id='27' name='Hawai/OffTheWall - LightBlue'><param type='float' name='_calmVSchoppy' value='0.2'/><param type='color' name='_Color' value='466760ff'/><param type='float' name='_FoamWhitness' value='0.0'/><param type='color' name='_ReflectColor' value='61b7acff'/><param type='color' name='_Section1CC' value='ffffff10'/><param type='color' name='_Section2CC' value='3a5e7c20'/><param type='color' name='_Section3CC' value='8ac2d720'/><param type='color' name='_SkyColor' value='65afffff'/><param type='color' name='_SpecColor' value='111111ff'/></color></answer>";
	}
	
	/// <summary>
	/// Returns the document for id 25, the last wave reachable through getXMLWave.
	/// </summary>
	public static string getXMLWedge()
	{
		// Unlike the other three literals in this layout, the lip values vary here: they rise from
		// 1 to 3 at point 3254, where h also peaks at 3.8. Point 3241 carries both start flags,
		// and the color element's id 41 matches id_color='41'.
		return "<?xml version='1.0' encoding='utf-8'?><answer action_error='0' error='0' dt_script='0.17' current_date='2011-10-25 06:07:45'><wave id='101' name='The Wedge' id_spot='72' swell_size='2.5' rate='7' id_color='41' random='5'><key_point id='3240' id_model='101' x='0' y='0' h='0' hollow='0' lip='1' is_start='0' is_start_tow='0'/><key_point id='3243' id_model='101' x='10' y='37.333333333333336' h='0.09999999999999998' hollow='1' lip='1' is_start='0' is_start_tow='0'/><key_point id='3244' id_model='101' x='13.166666666667' y='35.666666666666664' h='0.09999999999999998' hollow='1' lip='1' is_start='0' is_start_tow='0'/><key_point id='3245' id_model='101' x='14.666666666667' y='35.666666666666664' h='0.3' hollow='1' lip='1' is_start='0' is_start_tow='0'/><key_point id='3246' id_model='101' x='16.166666666667' y='35.666666666666664' h='0.5' hollow='1' lip='1' is_start='0' is_start_tow='0'/><key_point id='3247' id_model='101' x='17.666666666667' y='35.666666666666664' h='0.7' hollow='1' lip='1' is_start='0' is_start_tow='0'/><key_point id='3248' id_model='101' x='19.166666666667' y='35.666666666666664' h='0.9' hollow='1' lip='1' is_start='0' is_start_tow='0'/><key_point id='3249' id_model='101' x='20.666666666667' y='35.666666666666664' h='1.1' hollow='1' lip='1' is_start='0' is_start_tow='0'/><key_point id='3241' id_model='101' x='26.321428571429' y='35.4404761904762' h='1.3' hollow='1' lip='1' is_start='1' is_start_tow='1'/><key_point id='3250' id_model='101' x='30.607142857143' y='31.15476190476191' h='1.3' hollow='1' lip='1' is_start='0' is_start_tow='0'/><key_point id='3251' id_model='101' x='35.321428571429' y='24.869047619047624' h='1.5' hollow='1' lip='1' is_start='0' is_start_tow='0'/><key_point id='3252' id_model='101' x='39.666666666667' y='20.666666666666664' h='2.5' hollow='4' lip='1.5' is_start='0' is_start_tow='0'/><key_point id='3253' id_model='101' x='41.988095238095' y='20.869047619047624' h='3' hollow='4' lip='2' is_start='0' is_start_tow='0'/><key_point id='3254' id_model='101' x='44.27380952381' y='21.011904761904766' h='3.8' hollow='4' lip='3' is_start='0' is_start_tow='0'/><key_point id='3255' id_model='101' x='51.77380952381' y='16.011904761904766' h='3.5' hollow='4' lip='2.5' is_start='0' is_start_tow='0'/><key_point id='3256' id_model='101' x='56.77380952381' y='11.011904761904766' h='2.8' hollow='4' lip='1' is_start='0' is_start_tow='0'/><key_point id='3257' id_model='101' x='61.77380952381' y='6.011904761904766' h='2.5' hollow='3' lip='1' is_start='0' is_start_tow='0'/><key_point id='3258' id_model='101' x='80.845238095238' y='8.58333333333334' h='1.4' hollow='3' lip='1' is_start='0' is_start_tow='0'/><key_point id='3242' id_model='101' x='95.666666666667' y='0' h='0' hollow='0' lip='1' is_start='0' is_start_tow='0'/></wave><color id='41' name='OrangeCounty/HuntingtonBeach - GraySmallBlueTop'><param type='float' name='_calmVSchoppy' value='0.2'/><param type='color' name='_Color' value='4c4c46ff'/><param type='float' name='_FoamWhitness' value='0.0'/><param type='color' name='_ReflectColor' value='a3a480ff'/><param type='color' name='_Section1CC' value='83a0c820'/><param type='color' name='_Section2CC' value='829fc720'/><param type='color' name='_Section3CC' value='51637b20'/><param type='color' name='_SkyColor' value='65afffff'/><param type='color' name='_SpecColor' value='111111ff'/></color></answer>";
	}
	
	
	
	
	
	// Juste pour permettre au tableau de vagues - ne pas mettre dans le setting réel
	public static string getXMLWaveFromFile2(int _idWave)
	{
		return "DEBUG";
	}
	
	//séléctionne la vague dans le fichier, dans le répertoire Waves des Resources
	public static string getXMLWaveFromFile(string _idWave)
	{
		// Builds a path relative to a Resources folder without a file extension, as Resources.Load
		// expects. For example, "Pipe" becomes "Waves/Pipe". String concatenation treats a null
		// argument as empty, so a null name produces "Waves/".
		string l_path = "Waves/" + _idWave;
	
		// This flag only switches logging on or off; the lookup and the fallback below run whether
		// or not it is set.
		if(AppParams.Instance.logLauncher){
			Debug.Log("[YRXMLWaves] - Seeking wave " + _idWave + " at path : " + l_path);	
		}	
		
		//ln permet de récupérer le contenu du fichier texte souhaité
		TextAsset l_waveXml = (TextAsset) Resources.Load(l_path);
		
 		// Resources.Load returns null when nothing exists at the path, which sends control to the
 		// fallback branch. An asset that exists but is not a TextAsset fails the explicit cast
 		// above with an InvalidCastException before this check is reached.
 		if(l_waveXml != null)
		{
			if(AppParams.Instance.logLauncher){
				Debug.Log("[YRXMLWaves] Wave " + _idWave + " found !");
			}	
			// Returns the asset's text content as it is, without checking that it is wave XML, so
			// an empty text file gives an empty string.
			return l_waveXml.text;
			
		}
		else
		{
			// Reached only when no asset exists at the path. The error log inside this branch is
			// also gated by the launcher flag, so a missing wave can go unreported.
			if(AppParams.Instance.logLauncher){
				Debug.LogError("[YRXMLWaves] Wave " + _idWave + " not found -> load SuperSuck");	
			}	
			// Falls back to the same document that getXMLWave(0) returns, so a missing asset gives
			// that wave instead of null. This differs from getXMLWave, which returns an empty
			// string for an unknown id.
			return getXMLSuperSuck();
		}
		
	}
	
}
