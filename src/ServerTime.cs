/*
 * Waits until ServerConnector allows reading the time, then shows that time as a date and an hour
 * and makes the time text fade briefly once a second.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class ServerTime : MonoBehaviour
{
    public Text textServerDate;
    public Text textServerTime;
    private double _time;
    private Color _defaultTextColor;

    private bool _isTakenTimeAlredy;

    private void Update()
    {
        // The one-time start-up below runs on the first frame the connector allows it; after that,
        // each Update returns straight away.
        if ( _isTakenTimeAlredy ) return;
        
        if ( !ServerConnector.This.isAllowGetTime ) return;
		ServerConnector.This.loadingDataStep = 5;
        _isTakenTimeAlredy = true;

        _time = ServerConnector.This.Time;
        // The colour is saved before flickering starts, so _FlickerOff always restores the
        // original colour.
        _defaultTextColor = textServerTime.color;

        InvokeRepeating("_UpdateTime", 0f, 10f);
        InvokeRepeating("_Flicker"   , 1f, 1f);
    }

    private void _Flicker()
    {
        // Alpha drops to 0.1 for 0.3 s of each 1 s cycle, and the RGB values stay the same.
        textServerTime.color = new Color(_defaultTextColor.r, _defaultTextColor.g, _defaultTextColor.b, 0.1f);
        Invoke("_FlickerOff", 0.3f);
    }
    
    private void _FlickerOff()
    {
        textServerTime.color = _defaultTextColor;
    }

    private void _UpdateTime()
    {
        _time = ServerConnector.This.Time;

        // The time is treated as seconds after 1970-01-01 00:00; for example, 86400 shows
        // 02.01.1970 and 00:00.
        DateTime date = new DateTime(1970, 1, 1);
        date = date.AddSeconds(_time);

        // The format has a single space, so the split always gives the date as the first part and
        // the hour and minute as the second.
        string[] dateTime = date.ToString("dd.MM.yyyy HH:mm").Split(' ');
        
        textServerDate.text = dateTime[0];
        textServerTime.text = dateTime[1];
    }
}
