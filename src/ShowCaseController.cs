using UnityEngine;

/// <summary>
/// Garage showcase of the MainMenu scene: the car or the weapon showcase, each showing one model
/// at a time.
/// </summary>
public class ShowCaseController : MonoBehaviour
{
	public GameObject carShowcase;
	public GameObject weaponShowcase;
	public GameObject[] cars;
	public GameObject[] weapons;

	#region Singleton
	private static ShowCaseController _instance = null;
	public static ShowCaseController Instance
	{
		get
		{
			return _instance;
		}
	}
	#endregion

	void Awake()
	{
		if (_instance != null && _instance != this)
		{
			Destroy(this.gameObject);
			return;
		}
		_instance = this;
	}

	void Start()
	{
		HideAll();
	}

	public void ShowCarShowcase()
	{
		carShowcase.SetActive(true);
		weaponShowcase.SetActive(false);
	}

	public void ShowWeaponShowcase()
	{
		carShowcase.SetActive(false);
		weaponShowcase.SetActive(true);
	}

	/// <summary>
	/// An index outside the array hides every model.
	/// </summary>
	public void ShowCar(int index)
	{
		ShowOne(cars, index);
	}

	public void ShowWeapon(int index)
	{
		ShowOne(weapons, index);
	}

	public void HideAll()
	{
		carShowcase.SetActive(false);
		weaponShowcase.SetActive(false);
	}

	private void ShowOne(GameObject[] models, int index)
	{
		for (int i = 0; i < models.Length; i++)
		{
			models[i].SetActive(i == index);
		}
	}
}
