using UnityEngine;

/// <summary>
/// Randomizes a set of values.
/// </summary>
public class AnimRandomizerFloatLoose : StateMachineBehaviour
{
    public string Parameter = "";

    /// <summary>
    /// Number of object combinations to pick from (pick object a 30%, object b 70% for weights (3,7))
    /// </summary>
    public int[] PickWeights;

    /// <summary>
    /// Pick different from the last one picked
    /// </summary>
    public bool AvoidSameAnimation = true;

    /// <summary>
    /// Maximum times we can go until a non-repeat occurs.
    /// </summary>
    public int MaxRands = kDefaultMaxRands;

    private int mRangeSum;
    private int mParamHash;
    private bool mInitialized;
    private int mLastPicked = kInvalidRand;

    private const int kDefaultMaxRands = 15;
    private const int kDefaultRand = 0;
    private const int kInvalidRand = -1;

    /// <summary>
    /// Sets up initial values for range.
    /// </summary>
    /// <param name="animator">The animator that we'll be executing on.</param>
    private bool Initialize(Animator animator)
    {
        // Get Animator hash
        mParamHash = Animator.StringToHash(Parameter);
        // Probe: write -1 and read it back; a parameter that does not exist will not return -1.
        animator.SetFloat(mParamHash, kInvalidRand);
        if (animator.GetFloat(mParamHash) != kInvalidRand)
        {
            Debug.LogError(string.Format("[WG][Triage To Design] An animation randomizer tried to randomize a parameter ({0}) that does not exist on the game object Animator ({1})",
                Parameter, animator.gameObject.name));
            // Returns true even when the parameter is missing, so mInitialized becomes true and
            // picks still run.
            return true;
        }

        if (PickWeights.Length == 0)
        {
            return true;
        }

        mRangeSum = 0;
        for (int i = 0; i < PickWeights.Length; ++i)
        {
            mRangeSum += PickWeights[i];
        }

        return true;
    }

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        mInitialized |= Initialize(animator);

        if (!mInitialized)
        {
            return;
        }

        PickNewNumber(animator);
    }

    private void PickNewNumber(Animator animator)
    {
        if (PickWeights.Length < 2)
        {
            // Nobody has checked in a picker, so don't waste your time.
            animator.SetFloat(mParamHash, kDefaultRand);
            return;
        }

        int rand = 0;
        int pick = kInvalidRand;

        // Set critical section to limit maximum while loop
        int tries = 0;

        // Loop until:
        //  - rand is not the same as last picked (if enabled)
        //  - We hit the range limit without finding a value at all (that is, rand isn't way too large).
        do
        {
            // Pick a random value.
            rand = Random.Range(0, mRangeSum);

            pick = kInvalidRand;

            for (int i = 0; i < PickWeights.Length; ++i)
            {
                rand -= PickWeights[i];
                if (rand < 0)
                {
                    pick = i;
                    break;
                }
            }

            if (pick == kInvalidRand)
            {
                Debug.LogError("[KO] Randomized value " + rand + " failed to fit within organized bounds of 0 < x < " + mRangeSum);
                pick = kDefaultRand;
            }

            ++tries;

        } while (pick == mLastPicked && tries < MaxRands && AvoidSameAnimation);

        // Reset mLastPicked
        mLastPicked = pick;
        // The pick is an index into PickWeights, starting at 0.
        animator.SetFloat(mParamHash, pick);
    }
}
