{"data":{"total":"21","landscape_url":{"contents":"h/22.js","nav":""},"list":[
{"title":"Rank 19","type":"1","url":{"contents":"1/detail/19.js","nav":""}}]}}
