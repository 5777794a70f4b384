/*
 * Holds user info; the type has only an empty constructor so far.
 */
using UnityEngine;
using DG.Tweening;

namespace DorvaRo
{
    public class UserInfoVO
    {
        public UserInfoVO()
        {

        }
    }
}
