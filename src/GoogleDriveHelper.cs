/*
 * A singleton component that declares no members beyond those its MonoSingleton base gives it.
 */
using System.Net.Mail;
using UnityEngine;

public class GoogleDriveHelper : MonoSingleton<GoogleDriveHelper>
{
    
}
