/*
 * Part of Texturizer that sets hackSchemas to the result of GetBaseHackSchemas.
 */
using UnityEngine;

public partial class Texturizer : MonoBehaviour
{
    private void InitializeHackColors()
    {
        hackSchemas = GetBaseHackSchemas();
    }
}
