/*
 * Trait list UI: assign traits two ways, then show, hide or check showing.
 */
using System.Collections.Generic;
using UnityEngine;

public interface IUITraitsList
{
    void AssignList(IEnumerable<ParameterizedTrait> traits);

    void AssignTraits(IEnumerable<ParameterizedTrait> traits);

    void Show();

    void Hide();
    void CheckShow();
}
