/*
 * Snake subclass that overrides nothing, so it uses every base behavior.
 */
using UnityEngine;

public class Fox : Snake
{

}
