// Stand-in for the Cardboard SDK: Cardboard, the VR mode switch and the back button (Escape).
using System;
using UnityEngine;

public class Cardboard : MonoBehaviour
{
    [SerializeField]
    bool vrModeEnabled = true;

    public bool VRModeEnabled { get => vrModeEnabled; set => vrModeEnabled = value; }

    public event Action OnBackButton;

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape)) OnBackButton?.Invoke();
    }
}
