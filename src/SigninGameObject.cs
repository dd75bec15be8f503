/// <summary>
/// Signin game object.
/// </summary>
public class SigninGameObject : ManagerFinder {

    /// <summary>
    /// The signin number.
    /// </summary>
   public int signinNum;
    /// <summary>
    /// The reward code.
    /// </summary>
    public string rewardCode;
    /// <summary>
    /// The reward number.
    /// </summary>
    public int rewardNum;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// 点击签到
	/// </summary>
    public void OnClick()
    {
        // The mask marks claimed days, which ignore clicks.
        if (this.transform.FindChild("mask").gameObject.activeSelf)
        {
            return;
        }
         gameManager.uiController.secondLayerObject.GetComponent<SignTable>().OnClickGetReward(this.rewardCode, this.signinNum, this.rewardNum);
    }
}
