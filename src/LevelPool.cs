/*
 * Serializable settings for one level: its sections, time length, lighting and fog colours with a
 * separate nightmare set, skybox and background materials, a water object, and flags for skipping,
 * tutorial and last level.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class LevelPool {
    public bool Defined;
    
    public int jumpbacklevel;
    public bool lastlevel;
    
    
    public float TimeLength;
    private PiecePrefab StartPiece;
    private PiecePrefab EndPiece;
    public List<PiecePrefab> Sections=new List<PiecePrefab>();

    public Color SunColor;
    public Color FogColor;
    public Color AmbienceColor;

    public Material skyBox;
    public Material background;
    
    //Nightmare Level Colors
    public Color nightmareFog;
    public Color nightmareSun;
    public Color nightmareAmbience;
    
    public GameObject water;
    public bool Skippable;
    public bool Tutorial;

    public string Message = string.Empty;
}
