// Stands in for Easy Save 2's settings: only the save location the game asks for, a file.
public class ES2Settings
{
    public enum SaveLocation
    {
        File
    }

    public SaveLocation saveLocation;

    public ES2Settings(SaveLocation location)
    {
        saveLocation = location;
    }
}
