/*
 * Holds one crate's scoring state for other scripts to read; left unset, it holds scored, the
 * enum's first member.
 */
using UnityEngine;

public class CrateScored : MonoBehaviour
{
	public enum CrateScoring{scored, empty};
	
	public CrateScoring scored;
}
