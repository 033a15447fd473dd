/*
 * Empty singleton with no members of its own.
 */
using SimpleJSON;
using UnityEngine;

public class cBattleParser : Singleton<cBattleParser>
{
}
