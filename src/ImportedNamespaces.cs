// Namespaces the party files import though nothing they use lives there.
namespace LorleVo.BaseDataV2
{
}

namespace DataCenter
{
}

namespace PartyAudioEnum
{
}

namespace PartyGuideAudioEnum
{
}

namespace Party.Halloween.Data
{
}
