// Stand-in for a plug-in that is not here; not its code. TouchController is the touch-controls
// package's joystick, of which DogScript only declares a field.
public class TouchController
{
}
