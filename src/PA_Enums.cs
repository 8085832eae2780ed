/*
 * Declares PA_State, whose single value FIGHT is the starting state of PA_ArchAI; the PA_Enums
 * class is empty.
 */
using UnityEngine;

public class PA_Enums
{
}

public enum PA_State
{
	FIGHT,
}
