/*
 * Login flow states: first login, login again, password change, logout, success and none.
 */
using UnityEngine;

public enum LoginState{
	FirstLogin,
	LoginAgain,
	ChangePassword,
	LogOut,
	Sucess,
	None

}
