// The start: builds the boot scene, runs the player loop until the game has entered its first
// context and loaded its scene, and ends.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

BootScene.Build();
Player.RunFrames(10);

Console.WriteLine("Context: " + GameContextManager.Get.CurrentContextId
    + ", previous contexts: " + GameContextManager.Get.PreviousContexts.Count
    + ", scene FrontEnd loaded: " + SceneManager.GetSceneByName(CalletorSceneManager.Get.FrontEndScene).isLoaded);
