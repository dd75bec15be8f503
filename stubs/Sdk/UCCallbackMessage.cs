// Stand-in for the UC SDK's UCCallbackMessage: the component that receives the SDK's replies. The SDK sends none here.
using UnityEngine;

public class UCCallbackMessage : MonoBehaviour
{
}
