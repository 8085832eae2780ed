/*
 * English texts for every LanguageBase message, keyed by the same steps, modes, levels and spaces
 * as the Chinese class. A new step or tip therefore has to be added to both classes to keep the
 * languages matched. Unlisted cases return a completion message or an empty string.
 */
using UnityEngine;
public class LanguageEnglish : LanguageBase
{
	public override string _messageOfTutorial (StepLayer.Step step)
	{
		switch(step)
		{
		case StepLayer.Step.Forward:
			return "Drag the right joystick up to control the helicopter forward/speed up;";
		case StepLayer.Step.Back:
			return  "Drag the right joystick down to control the helicopter backward/speed reduction;";
		case StepLayer.Step.Left:
			return "Drag the right joystick left to control the helicopter turn left;";
		case StepLayer.Step.Right:
			return "Drag the right joystick right to control the helicopter turn right;";
		case StepLayer.Step.Down:
			return "Drag the left joystick down to control the helicopter down;";
		case StepLayer.Step.PickUp:
			return "Pick up the specified target in the front;";
		case StepLayer.Step.Landing:
			return "Landing at specified apron in the front;";
		// Reached for Start, Finish and anything past Landing.
		default:
			return "Congratulations to finish the tutorial.";
		}
	}
	
	public override string _messageOfSocial (SocialMode mode)
	{
		// Any mode other than LevelUp gets the plain game description without a score.
		if(mode == SocialMode.LevelUp)
		{
			// Adds one to the zero-based space and level, so space 1 and level 0 read "level 2-1",
			// then appends the stars saved for that pair.
			return "<Emergency Landing 3D> is a helicopter landing simulation game. level "+(GameConfig.nSpace+1)+"-"+(GameConfig.nLevel+1)+", I got "+GameSave.instance.getStar(GameConfig.nSpace,GameConfig.nLevel)+"stars .dude,come on and try.";
		}
		else
		{
			return "<Emergency Landing 3D> is a helicopter landing simulation game.";
		}
	}
	
	/// <summary>
	/// Level and step index the tips shown when a tutorial trigger fires: level 0 has four steps,
	/// levels 1 and 2 have two each, and level 3 has one.
	/// </summary>
	public override string _messageOfTutorialLevel(int level, int step)
	{
		switch(level)
		{
		case 0:
			switch(step)
			{
			case 0:
				return "You can adjust the view by shaking the phone, while no any touch on screen.";
			case 1:
				return "Sliding 'right stick' upwards to speed up.";
			case 2:
				return "Sliding 'right stick' backwards to slow down.";
			case 3:
				return "Slightly adjust the position of helicopter, parking into the 'slots' .";
			default:
				return string.Empty;
			}
		case 1:
			switch(step)
			{
			case 0:
				return "Sliding 'right stick' to right to aim the parking slots in the front.";
			case 1:
				return "Speed up forward and parking the helicopter into the 'slots'.";
			default:
				return string.Empty;
			}
		case 2:
			switch(step)
			{
			case 0:
				return "Drive the helicopter through 'aperture' ahead.";
			case 1:
				return "Speed up forward and parking the helicopter into the 'slots'.";
			default:
				return string.Empty;
			}
		case 3:
			switch(step)
			{
			case 0:
				return "Sliding 'left stick' upwards to take off.";
			default:
				return string.Empty;
			}
		// An empty string means there is no tip, and TutorialWarnLayer then shows nothing.
		default:
			return string.Empty;
		}
	}
	
	/// <summary>
	/// Returns an empty string for every space.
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
