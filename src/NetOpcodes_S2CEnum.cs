/// <summary>
/// Numeric codes that the server puts on the messages it sends, one for each message the client
/// handles. The server uses the same table.
/// </summary>
public partial class NetOpcodes_S2CEnum {
}
