/*
 * Shows one room's lock state and its three star images each time the panel is enabled. Reads the
 * saved star count from GameData for roomNumber and the unlocked limit from Entry's UI, so both of
 * those static instances must be set before this runs. The star count then chooses which images
 * get the complete colour and which get the failed colour.
 */
using UnityEngine;
using UnityEngine.UI;

public class Room_UI : MonoBehaviour
{
    public int roomNumber;
    
    public Image imageStar1;
    public Image imageStar2;
    public Image imageStar3;
    public Button buttonSelectRoom;
    public GameObject lockImage;
    
    /// <summary>
    /// Runs on every enable, so reopening the panel shows progress saved since it was last shown.
    /// </summary>
    private void OnEnable()
    {
        _Init();
    }

    private void _Init()
    {
        int starCount = 0;
        
        // A roomNumber outside 0 to 5 matches no case, so starCount stays 0 and all stars show as
        // failed.
        switch ( roomNumber )
        {
            case 0:
                starCount = GameData.This.Room0Stars;
                buttonSelectRoom.interactable = true;
            break;
            
            case 1:
                starCount = GameData.This.Room1Stars;
            break;
            
            case 2:
                starCount = GameData.This.Room2Stars;
            break;
            
            case 3:
                starCount = GameData.This.Room3Stars;
            break;
            
            case 4:
                starCount = GameData.This.Room4Stars;
            break;
            
            
            case 5:
                starCount = GameData.This.Room5Stars;
            break;
            
            
        }
        
        // A room opens when its number is at or below lastOpenedLevel; for example, with
        // lastOpenedLevel 2, rooms 0, 1 and 2 are open and rooms 3 to 5 are locked.
        bool isAvailable = Entry.This.userInterface_Entry.lastOpenedLevel >= roomNumber;
        
        // The lock image and the button's interactable state are always set as opposites.
        lockImage.SetActive(!isAvailable);
        buttonSelectRoom.interactable = isAvailable;
        
        _SetStars(starCount);
    }

    private void _SetStars(int count)
    {
        // Stars fill from the left; a count of 2 colours the first two complete and the third
        // failed.
        switch ( count )
        {
            case 1:
                imageStar1.color = Entry.This.starCompleteColor;
                imageStar2.color = Entry.This.starFailedColor;
                imageStar3.color = Entry.This.starFailedColor;
                break;
            case 2:
                imageStar1.color = Entry.This.starCompleteColor;
                imageStar2.color = Entry.This.starCompleteColor;
                imageStar3.color = Entry.This.starFailedColor;
                break;
            case 3:
                imageStar1.color = Entry.This.starCompleteColor;
                imageStar2.color = Entry.This.starCompleteColor;
                imageStar3.color = Entry.This.starCompleteColor;
                break;
            // Zero, a negative value or any count above 3 falls here and shows all three stars as
            // failed.
            default:
                imageStar1.color = Entry.This.starFailedColor;
                imageStar2.color = Entry.This.starFailedColor;
                imageStar3.color = Entry.This.starFailedColor;
                break;
        }
    }
    
    
    
}
