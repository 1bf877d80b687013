/*
 * Holds the world index, which child LevelRatingChecker buttons use to offset their level numbers
 * by twelve per world.
 */
using UnityEngine;

public class LevelBase : MonoBehaviour 
{

    public int worldNumber;
}
