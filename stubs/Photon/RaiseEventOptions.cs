// Stand-in for Photon PUN's RaiseEventOptions: who receives a raised event (null: the other players).
public class RaiseEventOptions
{
}
