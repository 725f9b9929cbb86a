// The namespace that the config table classes name in their using lines; it holds nothing they need.
namespace ConfigSystem { }
