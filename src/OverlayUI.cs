/*
 * Refreshes the heads-up display every frame from shared game state: health icons, an icon for
 * each mask held, and a marker on the selected mask. The _masks list gives each mask a position,
 * and that same position indexes both indicator lists. The selection methods change the selected
 * mask only when that mask is in the inventory.
 */
using System.Collections.Generic;
using UnityEngine;

public class OverlayUI : MonoBehaviour
{
    [SerializeField] private List<GameObject> _hpIndicators;
    [SerializeField] private List<GameObject> _maskIndicators;
    [SerializeField] private List<GameObject> _selectedIndicators;
    [SerializeField] private List<MaskEnum> _masks;
    private void Update()
    {
        UpdateHealthDisplay(GameInstance.Instance.Health);
        UpdateMaskIcons();
        UpdateSelectedMaskIndicator();
    }

    public void UpdateHealthDisplay(int currentHealth)
    {
        for (int i = 0; i < _hpIndicators.Count; i++)
        {
            // Shows one indicator for each point of health lost out of three. Health 3 shows none,
            // health 1 shows the first two, and health 0 or below shows all.
            if (i < 3 - currentHealth)
            {
                _hpIndicators[i].SetActive(true);
            }
            else
            {
                _hpIndicators[i].SetActive(false);
            }
        }
    }

    private void UpdateMaskIcons()
    {
        foreach (MaskEnum mask in GameInstance.Instance.MaskInventory)
        {
            // A mask missing from _masks gives index −1 and is skipped, as is any position past
            // the end of the indicator list.
            var index = _masks.IndexOf(mask);
            if (0 <= index && index < _maskIndicators.Count)
            {
                _maskIndicators[index].SetActive(true);
            }
        }
    }
    
    private void UpdateSelectedMaskIndicator()
    {
        // _selectedIndicators is indexed by each _masks position, so it needs at least as many
        // entries as _masks.
        for (int i = 0; i < _masks.Count; i++)
        {
            if (GameInstance.Instance.SelectedMask == _masks[i])
            {
                _selectedIndicators[i].SetActive(true);
            }
            else
            {
                _selectedIndicators[i].SetActive(false);
            }
        }
    }

    public void SelectBlankMask()
    {
        SelectMask(MaskEnum.Blank);
    }
    
    public void SelectVirtueMask()
    {
        SelectMask(MaskEnum.Virtue);
    }
    
    public void SelectJesterMask()
    {
        SelectMask(MaskEnum.Jester);
    }
    
    public void SelectCorperateMask()
    {
        SelectMask(MaskEnum.Corporate);
    }
    
    public void SelectMask(MaskEnum mask)
    {
        if (!GameInstance.Instance.MaskInventory.Contains(mask))
        {
            return;
        }
        GameInstance.Instance.SelectedMask = mask;
    }
}
