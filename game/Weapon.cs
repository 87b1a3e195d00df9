/// <summary>
/// A weapon of the shop; the purchased ones are saved as JSON under "PurchasedWeapons".
/// </summary>
[System.Serializable]
public class Weapon {
    //matches saved purchases, never change it between releases
    public int gunIndex;
    public string name;
    //texture in Resources
    public string imageName;
    public bool isPurchased;
    public bool availableToPurchase;
    public int pointsToPurchase;
}
