/*
 * Integer constants numbering the two teams: red as 1, blue as 2.
 */
using UnityEngine;

public class LocalTeamID
{
    public const int Red = 1;
    public const int Blue = 2;
}
