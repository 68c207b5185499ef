// Stand-in for the AdColony ad SDK's zone type, which no registry serves: the SDK is not here, and no caller names a member.
public enum ADCVideoZoneType {
}
