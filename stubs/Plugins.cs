// Stand-ins for plug-ins that are not here; not their code. TouchController is the touch-controls
// package's joystick, of which DogScript only declares a field; iT and pxAudio are namespaces that
// MainMenuController imports and uses nothing from.
public class TouchController
{
}

namespace iT
{
}

namespace pxAudio
{
}
