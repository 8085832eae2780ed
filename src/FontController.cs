/*
 * Supplies tutorial and prompt text in Chinese or English according to GameConfig.nLanguage. Every
 * method is static and reads the setting at call time, so a language change takes effect on the
 * next call.
 */
using UnityEngine;

public class FontController
{
	public static string GetTeachText(TeachText teach)
	{
		
		string s = string.Empty;
		
		// Any language other than Chinese takes the second switch, and a TeachText value with no
		// case leaves the result as an empty string.
		if(GameConfig.nLanguage == Language.Chinese)
		{
			switch(teach)
			{
			case TeachText.TEACH_Min:
				s = "向上拖动左摇杆，控制直升机上升。";
				break;
				
			case TeachText.TEACH_2:
				s = "向上拖动右摇杆，控制直升机前进。";
				break;
				
			case TeachText.TEACH_3:
				s = "向下拖动右摇杆，控制直升机后退。";
				break;
				
			case TeachText.TEACH_4:
				s = "向左拖动右摇杆，控制直升机左转。";
				break;
				
			case TeachText.TEACH_5:
				s = "向右拖动右摇杆，控制直升机右转。";
				break;
				
			case TeachText.TEACH_6:
				s = "向下拖动左摇杆，控制直升机下降。";
				break;
				
			case TeachText.TEACH_7:
				s = "拾取前方指定目标。";
				break;
				
			case TeachText.TEACH_8:
				s = "在前方指定停机位，降落。";
				break;
				
			case TeachText.TEACH_Max:
				s = "恭喜你完成所有教程。";
				break;
			}		
		}
		else
		{
			switch(teach)
			{
			case TeachText.TEACH_Min:
				s = "teach1";
				break;
			case TeachText.TEACH_2:
				s = "teach2";
				break;
			case TeachText.TEACH_3:
				s = "teach3";
				break;
			case TeachText.TEACH_4:
				s = "teach4";
				break;
			case TeachText.TEACH_5:
				s = "teach5";
				break;
			case TeachText.TEACH_6:
				s = "teach6";
				break;
			case TeachText.TEACH_7:
				s = "teach7";
				break;
			case TeachText.TEACH_8:
				s = "teach8";
				break;
			case TeachText.TEACH_Max:
				s = "TEACH_Max";
				break;
			}		
		}
		
		return s;

	}
	
	public static string GetTeachEndText()
	{
		// This test is for English, so any other language gets the Chinese text, which is the
		// reverse of GetTeachText's fallback.
		if(GameConfig.nLanguage == Language.English)
		{
			return "Congratulations, you have\n learned all the operations.";
		}
		
		return "恭喜您完成所有操作。";
	}
	
	public static string GetPromptInformation()
	{
		if(GameConfig.nLanguage == Language.English)
		{
			return "The plane stopped at \ndesignated spots.";
		}
		
		return "将飞机停到指定的停放处。";
	}
}
