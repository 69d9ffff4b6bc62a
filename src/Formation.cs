/*
 * Base component for a formation: it holds its type tags and an activated flag, offers virtual
 * hooks that do nothing here for subclasses to override, and picks which kind of formation may
 * follow from the ones before it.
 */
using UnityEngine;

public class Formation : MonoBehaviour
{
	public FormationTypes FormationType { get; set; }
	public FormationTypesTo FormationTypeTo { get; set; }

	public bool DontActivateBeforeReturning { get; set; }

	public static FormationTypesTo ChooseNextFormationTypeTo (FormationTypes previous)
	{
		// With a single earlier formation known, any kind may follow.
		return FormationTypesTo.ToAny;
	}

	public static FormationTypesTo ChooseNextFormationTypeTo (FormationTypes beforePrevious, FormationTypes previous)
	{
		// Two Empty formations in a row force a prepared one and two Prepared force a random one;
		// e.g. Empty then Prepared returns ToAny.
		if (beforePrevious == FormationTypes.Empty && previous == FormationTypes.Empty) {
			return FormationTypesTo.ToPrepared;
		} else if (beforePrevious == FormationTypes.Prepared && previous == FormationTypes.Prepared) {
			return FormationTypesTo.ToRandom;
		} else {
			return FormationTypesTo.ToAny;
		}
	}

	protected bool activated = false;

	public virtual void Start ()
	{

	}

	public virtual void Activate ()
	{
		// Nothing here clears the flag, so IsActivated stays true after Deactivate unless a
		// subclass resets it.
		activated = true;
	}

	public virtual void Deactivate ()
	{

	}

	public virtual void DeactivateBlocks ()
	{

	}

	public virtual void DeactivateHalfBlocks ()
	{

	}

	public virtual bool IsEmpty ()
	{
		return true;
	}

	public bool IsActivated ()
	{
		return activated;
	}

	public virtual void SetDifficulty (FormatoinDifficultyType difficulty)
	{

	}

	public virtual void ChangeNumbers ()
	{
	}
}
