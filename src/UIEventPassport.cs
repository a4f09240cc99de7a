/*
 * Handles clicks on a four-slot passport code panel, chosen by the clicked GameObject's name.
 * Arrow buttons A to D write slot 0 to 3 into the shared passportIndex and then step that slot up
 * or down. Enter builds the code from all four slots and, on a match, unlocks.
 */
using UnityEngine;

/// <summary>
/// 证件控制器点击事件.
/// </summary>
public class UIEventPassport : MonoBehaviour 
{
	/// <summary>
	/// 通行证件控制器.
	/// </summary>
	public UseKeyPassport useKeyPassprot;
	
	//点击.
	private void OnClick()
	{
		switch (gameObject.name)
		{
		//Up.
		case "Btn_Arrow_A_Up":
			useKeyPassprot.passportIndex = 0;
			useKeyPassprot.AddPassport (useKeyPassprot.passportIndex);
			break;
		case "Btn_Arrow_A_Down":
			useKeyPassprot.passportIndex = 0;
			useKeyPassprot.RedPassport(useKeyPassprot.passportIndex);
			break;
		case "Btn_Arrow_B_Up":
			useKeyPassprot.passportIndex = 1;
			useKeyPassprot.AddPassport (useKeyPassprot.passportIndex);
			break;
		case "Btn_Arrow_B_Down":
			useKeyPassprot.passportIndex = 1;
			useKeyPassprot.RedPassport(useKeyPassprot.passportIndex);
			break;
		case "Btn_Arrow_C_Up":
			useKeyPassprot.passportIndex = 2;
			useKeyPassprot.AddPassport (useKeyPassprot.passportIndex);
			break;
		case "Btn_Arrow_C_Down":
			useKeyPassprot.passportIndex = 2;
			useKeyPassprot.RedPassport(useKeyPassprot.passportIndex);
			break;
		case "Btn_Arrow_D_Up":
			useKeyPassprot.passportIndex = 3;
			useKeyPassprot.AddPassport (useKeyPassprot.passportIndex);
			break;
		case "Btn_Arrow_D_Down":
			useKeyPassprot.passportIndex = 3;
			useKeyPassprot.RedPassport(useKeyPassprot.passportIndex);
			break;
		case "Enter": 			//输入结束开门.
			// Each slot value is raised by one before joining, so slot values 0,2,1,3 give "1324",
			// which is compared with thisPointKey.
			string _key = string.Format("{0}{1}{2}{3}", useKeyPassprot.passportKey[0] + 1, useKeyPassprot.passportKey[1] + 1, useKeyPassprot.passportKey[2] + 1, useKeyPassprot.passportKey[3] + 1);
			//判断是否输入正确
			if (_key == useKeyPassprot.thisPointKey)
			{
				// lightColor index 2 marks a correct code and index 1 a wrong one.
				useKeyPassprot.lightSpr.color = useKeyPassprot.lightColor [2];

				useKeyPassprot.unLockTweener.Play(false);
				useKeyPassprot.operateScripts.enabled = true;

				// FindWithTag needs an object tagged GameController in the scene for this lookup
				// to succeed.
				GameController gameController = GameObject.FindWithTag("GameController").GetComponent<GameController>();
				gameController.HideUnLockItem();
			}
			else 
			{
				useKeyPassprot.lightSpr.color = useKeyPassprot.lightColor [1];
			}
			break;
		}
	}
}
