using UnityEngine;

namespace RalraRa
{
}
