/*
 * Each frame, copies ControlFreak2 axis values into the state fields of the tower crane, the
 * mobile crane and the fire brigade, and uses all three references every frame.
 */
using UnityEngine;
using ControlFreak2;


    public class FreakManager : MonoBehaviour {
        public CranController Crane;
        public MobileTowerCrane mobilerTowerCrane;
        public FireBrigade fireBrigade;

    void Update() {
            // The int cast truncates toward zero, so only a fully deflected axis yields 1 or -1.
            // For example, 0.9 becomes 0.
            Crane.StateRotatPart = (int) CF2Input.GetAxis("SCranRotateHor");
            Crane.StateScroll = (int) CF2Input.GetAxis("SCranRotateVer");

            mobilerTowerCrane.StateBody=(int)CF2Input.GetAxis("MobilerCranRH");
            mobilerTowerCrane.StateLBow = (int)CF2Input.GetAxis("MobilerCraneRV");
            mobilerTowerCrane.StateExtexShrink = (int)CF2Input.GetAxis("MobilerCraneLH");
            mobilerTowerCrane.DownUpStat = (int)CF2Input.GetAxis("MobilerCraneLV");

            fireBrigade.stateLeftRigh = (int) CF2Input.GetAxis("FireHorizantal");
            fireBrigade.stateUpDown = (int)CF2Input.GetAxis("FireVertical");
        }
    }
