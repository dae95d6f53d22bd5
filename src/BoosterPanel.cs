/*
 * Rebuilds its children each time it is enabled. It gathers the single-use or multiple-use booster
 * prefabs chosen by the Type field, sorts them by name and drops those that Validate rejects for
 * the current session. It then adds one BoosterButton per remaining booster.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;
using Yurowm.GameCore;

[RequireComponent(typeof(LayoutGroup))]
public class BoosterPanel : MonoBehaviour
{
	[ContentSelector]
	public BoosterButton button;

	public Type type;

	void OnEnable()
	{
		transform.DestroyChilds();
		foreach (IBooster prefab in Content.GetPrefabList<IBooster>(x => type == Type.SingleUse ? x is ISingleUseBooster : (x is IMultipleUseBooster)).OrderBy(x => x.name))
		{
			if (!Validate(prefab)) continue;

			BoosterButton item = Content.GetItem<BoosterButton>(button.name);
			item.SetPrefab(prefab);
			item.icon.sprite = prefab.icon;

			item.transform.SetParent(transform);
			item.transform.Reset();
		}
	}

	public static bool Validate(IBooster prefab)
	{
		// A rule-exclusive booster must fit the session rule; a goal-exclusive one needs at least
		// one compatible goal, so a session with no goals rejects it.
		if (prefab is ILevelRuleExclusive && !(prefab as ILevelRuleExclusive).IsCompatibleWith(SessionInfo.current.rule))
			return false;
		if (prefab is IGoalExclusive) {
			foreach (ILevelGoal goal in SessionInfo.current.GetGoals()) {
				if ((prefab as IGoalExclusive).IsCompatibleWithGoal(goal))
					return true;
			}
			return false;
		}
		return true;
	}

	public enum Type
	{
		SingleUse,
		MultipleUse
	}
}
