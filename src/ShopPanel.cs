using UnityEngine;

/// <summary>
/// The shop. PanelIn opens its panel.
/// </summary>
public class ShopPanel : MonoBehaviour
{
	public GameObject panel;

	public static ShopPanel shop_ins;

	public static ShopPanel Instance
	{
		get { return shop_ins; }
	}

	void Awake()
	{
		shop_ins = this;
	}

	public void PanelIn()
	{
		panel.SetActive(true);
	}
}
