using UnityEngine;

public class PA_Enums
{
}
