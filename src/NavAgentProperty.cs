// Listed in RobotAI.Properties; nothing reads a member of it yet.
[System.Serializable]
public class NavAgentProperty
{
}
