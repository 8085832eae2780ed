/*
 * Chinese texts for every LanguageBase message, chosen by switching on the step, mode, level or
 * space; unmatched cases fall through to a default.
 */
using UnityEngine;
public class LanguageChinese : LanguageBase
{
	public override string _messageOfTutorial (StepLayer.Step step)
	{
		switch(step)
		{
		case StepLayer.Step.Forward:
			return "向上拖动右摇杆，控制直升机前进/加速;";
		case StepLayer.Step.Back:
			return "向下拖动右摇杆，控制直升机后退/减速;";
		case StepLayer.Step.Left:
			return "向左拖动右摇杆，控制直升机左转;";
		case StepLayer.Step.Right:
			return "向右拖动右摇杆，控制直升机右转;";
		case StepLayer.Step.Down:
			return "向下拖动左摇杆，控制直升机下降;";
		case StepLayer.Step.PickUp:
			return "拾取前方指定目标。";
		case StepLayer.Step.Landing:
			return "在前方指定停机位，降落。";
		// Covers Start, Finish and any value beyond the listed steps with the completion message.
		default:
			return "恭喜你完成所有教程。";
		}
	}
	
	public override string _messageOfSocial (SocialMode mode)
	{
		if(mode == SocialMode.LevelUp)
		{
			// Space and level are shown one-based, so space 0 and level 2 give "1-3", followed by
			// the saved star count for that pair.
			return "《紧急迫降3D》一款模拟直升机的3D停机游戏! 关卡"+(GameConfig.nSpace+1)+"-"+(GameConfig.nLevel+1)+"，拿到了的"+GameSave.instance.getStar(GameConfig.nSpace,GameConfig.nLevel)+"星评分!";
		}
		else
		{
			// Any mode other than LevelUp gets the plain description with no score.
			return "《紧急迫降3D》一款模拟直升机的3D停机游戏!";
		}
	}
	
	/// <summary>
	/// Only levels 0 to 3 have tips; any other level or step returns an empty string, which callers
	/// can treat as no tip.
	/// </summary>
	public override string _messageOfTutorialLevel(int level, int step)
	{
		switch(level)
		{
		case 0:
			switch(step)
			{
			case 0:
				return "当屏幕无触摸时，晃动手机，可以调整视角。";
			case 1:
				return "向上滑动“右摇杆”，加速前进。";
			case 2:
				return "向下滑动“右摇杆”，减速后退。";
			case 3:
				return "略微调整直升机位置，停入正下方“停机位”。";
			default:
				return string.Empty;
			}
		case 1:
			switch(step)
			{
			case 0:
				return "向右滑动“右摇杆”，右转向对准前方“停机台”。";
			case 1:
				return "加速前进并将直升机停入“停机位”。";
			default:
				return string.Empty;
			}
		case 2:
			switch(step)
			{
			case 0:
				return "驾驶直升机穿越前方“光圈”。";
			case 1:
				return "加速前进并将直升机停入“停机位”。";
			default:
				return string.Empty;
			}
		case 3:
			switch(step)
			{
			case 0:
				return "向上滑动“左摇杆”，起飞。";
			default:
				return string.Empty;
			}
		default:
			return string.Empty;
		}
	
	}
	
	/// <summary>
	/// Every space, listed or not, returns an empty string.
	/// </summary>
	public override string _messageOfExplainOfSpace(int space)
	{
		switch(space)
		{
		case 0:
			return string.Empty;
		case 1:
			return string.Empty;
		case 2:
			return string.Empty;
		default:
			return string.Empty;
		}
	}
}
