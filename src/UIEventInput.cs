/*
 * Turns a click on a keypad object into a bomb-password action, chosen by the clicked GameObject's
 * name: digit keys pass 1 to 9 to the shared BombController, Enter submits and Reset clears.
 */
using UnityEngine;


/// <summary>
/// 爆弹密码输入器点击事件.
/// </summary>
public class UIEventInput : MonoBehaviour 
{
	/// <summary>
	/// 爆弹控制器.
	/// </summary>
	public BombController bombController;
	
	/// <summary>
	/// 点击.
	/// </summary>
	private void OnClick()
	{
		// Any name not listed falls to default and does nothing, so renaming a keypad object
		// disables it.
		switch (gameObject.name)
		{
		case "Input_1":			//输入 1.
			bombController.InputPassword (1);
			break;
		case "Input_2":			//输入 2.
			bombController.InputPassword (2);
			break;
		case "Input_3":			//输入 3.
			bombController.InputPassword (3);
			break;
		case "Input_4":			//输入 4.
			bombController.InputPassword (4);
			break;
		case "Input_5":			//输入 5.
			bombController.InputPassword (5);
			break;
		case "Input_6":			//输入 6.
			bombController.InputPassword (6);
			break;
		case "Input_7":			//输入 7.
			bombController.InputPassword (7);
			break;
		case "Input_8":			//输入 8.
			bombController.InputPassword (8);
			break;
		case "Input_9":			//输入 9.
			bombController.InputPassword (9);
			break;
		case "Bomb_Enter":		//输入完成.
			//如果输入的密码长度为12并且输入正确的密码.
			if (bombController.inputPassword.Length == 12 && bombController.password == bombController.inputPassword)
			{
				// Success runs only for exactly 12 entered digits that match the stored password;
				// otherwise Enter changes nothing.
				bombController.Success ();
			}
			break;
		case "Bomb_Reset":		//重置输入.
			bombController.inputPassword = string.Empty;
			// The label shows 0 after a reset.
			bombController.passwordLab.text = "0";
			break;
		default:
			break;
		}
	}
}
