using UnityEngine;

/// <summary>
/// Button handlers of the crop dialog and of its plant confirmation.
/// </summary>
public class eCropDialog : MonoBehaviour
{
	public void CloseTapped ()
	{
		Singleton<cFarming>.Instance.CloseCropDialog ();
	}

	public void PlantTapped ()
	{
		Singleton<cFarming>.Instance.PlantSelectedCrop ();
	}

	public void CancelPlantTapped ()
	{
		Singleton<cFarming>.Instance.ClosePlantConfirmation ();
	}
}
