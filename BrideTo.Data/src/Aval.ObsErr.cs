namespace BrideTo.Data {
}
